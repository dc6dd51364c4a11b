using System;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using TreeUtilities;

namespace Cysavik.Kernel
{
	public class BSCaseRegistry : BSSubject
	{
		/// <summary>
		/// WorkMode holds one of these two values; the int property does not enforce the range
		/// itself.
		/// </summary>
		public const	int		BSC_WORKMODE_SIMPLEX			= 0;

		public const	int		BSC_WORKMODE_DUPLEX				= 1;

		/// <summary>
		/// Category id for user categories; protected so derived registries can use it.
		/// </summary>
		protected		const	int		BSC_CATEGORY_USER					= 1;

		string		m_name				;
		string		m_description		;
		int			m_workMode			;

		/// <summary>
		/// Observable collections so that WPF and DevExpress bindings see items added or removed.
		/// </summary>
		ObservableCollection<BSCaseCategory>	m_categories	;
		ObservableCollection<BSCaseVariable>	m_variables		;
		ObservableCollection<BSCase>			m_cases			;

		BSCase		m_selectedItem		;
		bool		m_isStimulating		;

		public BSCaseRegistry()
		{
			m_categories	= new ObservableCollection<BSCaseCategory>() ;
			m_variables		= new ObservableCollection<BSCaseVariable>() ;
			m_cases			= new ObservableCollection<BSCase>() ;
			// Adding, removing or moving a variable is a change of the project.
			m_variables.CollectionChanged += ( sender, e ) => OnCaseVariablesChanged() ;
		}

		/// <summary>
		/// Reports a change of CaseVariables; the variable view calls it after editing a variable in place.
		/// </summary>
		public void	OnCaseVariablesChanged()
		{
			OnPropertyChanged( "CaseVariables" ) ;
		}

		/// <summary>
		/// The owner argument is not kept; the case editor passes null.
		/// </summary>
		public BSCaseRegistry( object owner ) : this()
		{
		}

		public string	Name		{ get { return this.m_name			; } set	{ this.m_name 			= value ;}	}
		public string	Description	{ get { return this.m_description	; } set	{ this.m_description	= value ;}	}
		public int		WorkMode	{ get { return this.m_workMode		; } set	{ this.m_workMode		= value ;}	}

		public ObservableCollection<BSCaseCategory>	CaseCategories	{ get { return m_categories	; } set { m_categories	= value ;}	}
		public ObservableCollection<BSCaseVariable>		CaseVariables	{ get { return m_variables		; } set { m_variables	= value ;}	}
		public ObservableCollection<BSCase>				Cases			{ get { return m_cases			; } set { m_cases		= value ;}	}

		public BSCase	SelectedItem				{ get { return m_selectedItem		; } set { m_selectedItem		= value ; OnPropertyChanged( "SelectedItem" ) ;}	}
		public bool		IsStimulating				{ get { return m_isStimulating		; } set { m_isStimulating		= value ;}	}
		/// <summary>
		/// The active switch is offered for a selected case while no run is going.
		/// </summary>
		public bool		EnableActiveSwitchFunction	{ get { return m_selectedItem != null && !m_isStimulating ; }	}

		/// <summary>
		/// Outcomes of the last run by case id (times run, total time in ms, failures), recorded by the
		/// case scheduler for the report; not part of the project file.
		/// </summary>
		internal Dictionary<int, Cysavik.Controls.GraphParam>	Outcomes	{ get ; } = new Dictionary<int, Cysavik.Controls.GraphParam>() ;

		/// <summary>
		/// Id of the selected case, -1 when nothing is selected.
		/// </summary>
		public int		SelectedID	{ get { return m_selectedItem == null ? -1 : m_selectedItem.Id ; }	}
		public int		CaseID		{ get { return SelectedID ; }	}

		/// <summary>
		/// A fresh id-to-case view of the whole tree on every read. Key BSCASE_ROOT_PARENTID holds a
		/// root node whose Children are the Cases collection itself.
		/// </summary>
		public Dictionary<int, BSCase>	CaseRegistryItems
		{
			get
			{
				Dictionary<int, BSCase> items = new Dictionary<int, BSCase>() ;
				items[ BSCase.BSCASE_ROOT_PARENTID ] = new BSCase() { Children = m_cases } ;
				foreach ( BSCase c in GetWalk( null ) )
					items[ c.Id ] = c ;
				return items ;
			}
		}

		public BSCaseCategory	GetCaseCategory( int id )
		{
			return m_categories.FirstOrDefault( c => c.Id == id ) ;
		}

		/// <summary>
		/// Returns the new category's id: one above the highest id in use, at least BSC_CATEGORY_USER.
		/// </summary>
		public int	AddCaseCategory( string name )
		{
			int id = BSC_CATEGORY_USER ;
			foreach ( BSCaseCategory c in m_categories )
				if ( c.Id >= id )
					id = c.Id + 1 ;
			m_categories.Add( new BSCaseCategory( id, name ) ) ;
			return id ;
		}

		/// <summary>
		/// Returns the number of categories removed: 1, or 0 when the id is unknown.
		/// </summary>
		public int	DeleteCaseCategory( int id )
		{
			BSCaseCategory c = GetCaseCategory( id ) ;
			return ( c != null && m_categories.Remove( c ) ) ? 1 : 0 ;
		}

		public BSCase	GetCase( int id )
		{
			return GetWalk( null ).FirstOrDefault( c => c.Id == id ) ;
		}

		/// <summary>
		/// Passing null as the current case starts the walk, so the first case is simply the first
		/// step of GetNextCase.
		/// </summary>
		public BSCase	GetFirstCase()
		{
			return GetNextCase( null ) ;
		}

		public BSCase	GetNextCase( BSCase current )
		{
			return GetNextCase( null, current ) ;
		}

		/// <summary>
		/// Root limits the walk to cases under that case.
		/// </summary>
		public BSCase	GetNextCase( BSCase root, BSCase current )
		{
			return GetNextCase( root, current, null ) ;
		}

		/// <summary>
		/// The filter lets callers skip cases during the walk. A rejected suite is skipped but its
		/// children are still visited; a current case outside the walk ends it (null).
		/// </summary>
		public BSCase	GetNextCase( BSCase root, BSCase current, Predicate<BSCase> filter )
		{
			IList<BSCase> cases = GetWalk( root ) ;
			int index = ( current == null ) ? 0 : cases.IndexOf( current ) + 1 ;
			if ( index == 0 && current != null )
				return null ;
			return cases.Skip( index ).FirstOrDefault( c => filter == null || filter( c ) ) ;
		}

		/// <summary>
		/// Results are appended to the caller's list, so the caller owns it and decides whether to
		/// clear it first.
		/// </summary>
		public void	GetSlaveCases( BSCase root, IList<BSCase> cases )
		{
			foreach ( BSCase c in GetWalk( root ) )
				cases.Add( c ) ;
		}

		public void	GetSlaveCases( IList<BSCase> cases )
		{
			GetSlaveCases( null, cases ) ;
		}

		/// <summary>
		/// Depth-first, parent before children: the cases under root, or the whole tree when root
		/// is null.
		/// </summary>
		IList<BSCase>	GetWalk( BSCase root )
		{
			return TreeExtensions.ToObservableCollection<BSCase>( root == null ? m_cases : root.Children, null, null ) ;
		}

		public IList<string>	GetProtocolUnitNames()
		{
			return null ;
		}
	}
}
