using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using TreeUtilities;

namespace Cysavik.Kernel
{
	/// <summary>
	/// 案例基本信息序列化对象
	/// </summary>
	[XmlRoot("BSCaseRegistry", Namespace="", IsNullable=false)]
	public class BSCaseRegistrySerializer
	{
		private static readonly byte[]	m_key	;

		private string			m_name			;
		private string			m_description	;
		private int				m_workMode		;

		/// <summary>
		/// Plain lists mirror the registry's observable collections for serialization; Save and
		/// Load move data between the two shapes.
		/// </summary>
		private List<BSCaseCategory>	m_caseCategories	;
		private List<BSCaseVariable>	m_caseVariables		;
		private List<BSCase>			m_cases				;

		public string				Name			{ get { return m_name			; } set { m_name		= value ;}	}
		public string				Description		{ get { return m_description	; } set { m_description	= value ;}	}
		public int					WorkMode		{ get { return m_workMode		; } set { m_workMode	= value ;}	}

		public List<BSCaseCategory>		CaseCategories	{ get { return m_caseCategories	; } set { m_caseCategories	= value ;}	}
		public List<BSCaseVariable>		CaseVariables	{ get { return m_caseVariables	; } set { m_caseVariables	= value ;}	}
		public List<BSCase>				Cases			{ get { return m_cases			; } set { m_cases			= value ;}	}

		/// <summary>
		/// The tree is written flat, parent before children; each case keeps its place through
		/// ParentId. False when the file cannot be written.
		/// </summary>
		public static	bool	Save( string fileName, BSCaseRegistry registry )
		{
			BSCaseRegistrySerializer s = new BSCaseRegistrySerializer() ;
			s.Name				= registry.Name ;
			s.Description		= registry.Description ;
			s.WorkMode			= registry.WorkMode ;
			s.CaseCategories	= new List<BSCaseCategory>( registry.CaseCategories ) ;
			s.CaseVariables		= new List<BSCaseVariable>( registry.CaseVariables ) ;
			s.Cases				= new List<BSCase>( TreeExtensions.ToObservableCollection<BSCase>( registry.Cases, null, null ) ) ;
			try
			{
				BSXmlFile.Write( fileName, s ) ;
				return true ;
			}
			catch ( Exception )
			{
				return false ;
			}
		}

		/// <summary>
		/// Rebuilds the tree from ParentId with Parent set, and moves the case id counter past the
		/// largest loaded id. Null when the file is missing or malformed, or a case names a parent
		/// that is not in the file.
		/// </summary>
		public static	BSCaseRegistry	Load( string fileName )
		{
			try
			{
				BSCaseRegistrySerializer s = BSXmlFile.Read<BSCaseRegistrySerializer>( fileName ) ;

				BSCaseRegistry registry = new BSCaseRegistry() { Name = s.Name, Description = s.Description, WorkMode = s.WorkMode } ;
				foreach ( BSCaseCategory c in s.CaseCategories ?? new List<BSCaseCategory>() )
					registry.CaseCategories.Add( c ) ;
				foreach ( BSCaseVariable v in s.CaseVariables ?? new List<BSCaseVariable>() )
					registry.CaseVariables.Add( v ) ;

				List<BSCase> cases = s.Cases ?? new List<BSCase>() ;
				Dictionary<int, BSCase> byId = cases.ToDictionary( c => c.Id ) ;
				foreach ( BSCase c in cases )
				{
					if ( c.ParentId == BSCase.BSCASE_ROOT_PARENTID )
						c.AttachTo( registry.Cases, registry.Cases.Count, c.Id ) ;
					else
						c.AttachTo( byId[ c.ParentId ], byId[ c.ParentId ].Children.Count, c.Id ) ;
					BSCase.ReserveId( c.Id ) ;
				}
				return registry ;
			}
			catch ( Exception )
			{
				return null ;
			}
		}

		private static	string	Decode( object encoded )
		{
			return null ;
		}
	}
}
