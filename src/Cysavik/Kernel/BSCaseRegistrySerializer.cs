using System.Xml.Serialization;
using System.Collections.Generic;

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

		public static	bool	Save( string fileName, BSCaseRegistry registry )
		{
			return true ;
		}

		public static	BSCaseRegistry	Load( string fileName )
		{
			return null ;
		}

		private static	string	Decode( object encoded )
		{
			return null ;
		}
	}
}
