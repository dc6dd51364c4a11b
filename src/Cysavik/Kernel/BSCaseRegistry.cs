using System;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Collections.Generic;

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

		public string	Name		{ get { return this.m_name			; } set	{ this.m_name 			= value ;}	}
		public string	Description	{ get { return this.m_description	; } set	{ this.m_description	= value ;}	}
		public int		WorkMode	{ get { return this.m_workMode		; } set	{ this.m_workMode		= value ;}	}

		public ObservableCollection<BSCaseCategory>	CaseCategories	{ get { return m_categories	; } set { m_categories	= value ;}	}
		public ObservableCollection<BSCaseVariable>		CaseVariables	{ get { return m_variables		; } set { m_variables	= value ;}	}
		public ObservableCollection<BSCase>				Cases			{ get { return m_cases			; } set { m_cases		= value ;}	}

		public BSCaseCategory	GetCaseCategory( int id )
		{
			return null ;
		}

		public int	AddCaseCategory( string name )
		{
			return 0 ;
		}

		public int	DeleteCaseCategory( int id )
		{
			return 0 ;
		}

		public BSCase	GetCase( int id )
		{
			return null ;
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
			return null ;
		}

		/// <summary>
		/// Root limits the walk to cases under that case.
		/// </summary>
		public BSCase	GetNextCase( BSCase root, BSCase current )
		{
			return null ;
		}

		/// <summary>
		/// The filter lets callers skip cases during the walk.
		/// </summary>
		public BSCase	GetNextCase( BSCase root, BSCase current, Predicate<BSCase> filter )
		{
			return null ;
		}

		/// <summary>
		/// Results are appended to the caller's list, so the caller owns it and decides whether to
		/// clear it first.
		/// </summary>
		public void	GetSlaveCases( BSCase root, IList<BSCase> cases )
		{
		}

		public void	GetSlaveCases( IList<BSCase> cases )
		{
		}

		public IList<string>	GetProtocolUnitNames()
		{
			return null ;
		}
	}
}
