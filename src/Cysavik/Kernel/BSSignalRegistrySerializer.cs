using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Cysavik.Kernel
{
	/// <summary>
	/// 信号工程序列化对象
	/// </summary>
	[XmlRoot("BSSignalRegistry", Namespace="", IsNullable=false)]
	public class BSSignalRegistrySerializer
	{
		private string			m_name			;
		private string			m_description	;

		/// <summary>
		/// A plain list mirrors the registry's observable collection for serialization.
		/// </summary>
		private List<BSSignal>	m_signals		;

		public string			Name			{ get { return m_name			; } set { m_name		= value ;}	}
		public string			Description		{ get { return m_description	; } set { m_description	= value ;}	}

		public List<BSSignal>	Signals			{ get { return m_signals		; } set { m_signals		= value ;}	}

		/// <summary>
		/// False when the file cannot be written.
		/// </summary>
		public static	bool	Save( string fileName, BSSignalRegistry registry )
		{
			BSSignalRegistrySerializer s = new BSSignalRegistrySerializer() ;
			s.Name			= registry.Name ;
			s.Description	= registry.Description ;
			s.Signals		= new List<BSSignal>( registry.Signals ) ;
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
		/// Null when the file is missing or malformed.
		/// </summary>
		public static	BSSignalRegistry	Load( string fileName )
		{
			try
			{
				BSSignalRegistrySerializer s = BSXmlFile.Read<BSSignalRegistrySerializer>( fileName ) ;

				BSSignalRegistry registry = new BSSignalRegistry() { Name = s.Name, Description = s.Description } ;
				foreach ( BSSignal signal in s.Signals ?? new List<BSSignal>() )
					registry.Signals.Add( signal ) ;
				return registry ;
			}
			catch ( Exception )
			{
				return null ;
			}
		}
	}
}
