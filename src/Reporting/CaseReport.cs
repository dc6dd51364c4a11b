using System.Collections.ObjectModel;
using Cysavik.Controls;
using Cysavik.Kernel;
using TreeUtilities;

namespace Reporting
{
	/// <summary>
	/// Run report of a case project: one GraphParam row per case of the registry, in tree order,
	/// with the outcomes the case scheduler recorded in the last run.
	/// </summary>
	internal class CaseReport
	{
		public CaseReport( BSCaseRegistry registry )
		{
			Registry	= registry;
			GraphParams = new ObservableCollection<GraphParam>();
			if ( registry == null )
				return;
			foreach ( BSCase c in TreeExtensions.ToObservableCollection<BSCase>( registry.Cases, null, null ) )
			{
				if ( c.Type != BSCaseType.BS_BSCASE )
					continue;
				GraphParam row = new GraphParam( this, c.Id, c.Name );
				GraphParam outcome;
				if ( registry.Outcomes.TryGetValue( c.Id, out outcome ) )
				{
					row.Start		= outcome.Start;
					row.Times		= outcome.Times;
					row.Time		= outcome.Time;
					row.Failures	= outcome.Failures;
				}
				GraphParams.Add( row );
			}
		}

		/// <summary>
		/// The project the report is about.
		/// </summary>
		public BSCaseRegistry Registry
		{ get; private set; }

		public ObservableCollection<GraphParam> GraphParams
		{ get; private set; }
	}
}
