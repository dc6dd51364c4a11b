/*
 * Collects one case's run outcomes for a report, tied to a parent report, case id and name; run
 * count, summed time and failure count feed the derived success rate and average time.
 */
using Reporting;

namespace Cysavik.Controls
{
	internal class GraphParam : Kernel.BSSubject
	{
		public GraphParam()
		{
		}

		public GraphParam( CaseReport parent, int caseId, string caseName )
		{
			Parent		= parent;
			CaseId		= caseId;
			CaseName	= caseName;
		}
		public CaseReport Parent
		{ get; set; }

		public int		CaseId
		{ get; set; }

		public string	CaseName
		{ get; set; }

		/// <summary>
		/// When the case was first sent in the run.
		/// </summary>
		public System.DateTime	Start
		{ get; set; }

		public int		Times
		{ get; set; }

		public int		Time
		{ get; set; }

		public int		Failures
		{ get; set; }

		/// <summary>
		/// With Times 4 and Failures 1 this gives 0.75; zero runs yield 0 instead of dividing by
		/// zero.
		/// </summary>
		public double	SuccessRate		{ get { return Times == 0 ? 0 : (double)( Times - Failures ) / Times ; }}
		public double	AverageTime		{ get { return Times == 0 ? 0 : (double)Time / Times ; }}
	}
}
