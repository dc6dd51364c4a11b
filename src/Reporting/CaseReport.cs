using System.Collections.ObjectModel;
using Cysavik.Controls;
using Cysavik.Kernel;
using TreeUtilities;

namespace Reporting
{
	/// <summary>
	/// Run report of a case project: one GraphParam row per case of the registry, in tree order.
	/// </summary>
	internal class CaseReport
	{
		public CaseReport( BSCaseRegistry registry )
		{
			GraphParams = new ObservableCollection<GraphParam>();
			if ( registry == null )
				return;
			foreach ( BSCase c in TreeExtensions.ToObservableCollection<BSCase>( registry.Cases, null, null ) )
				GraphParams.Add( new GraphParam( this, c.Id, c.Name ) );
		}

		public ObservableCollection<GraphParam> GraphParams
		{ get; private set; }
	}
}
