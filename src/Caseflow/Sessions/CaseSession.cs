namespace Caseflow.Sessions
{
    /// <summary>
    /// Per-run state behind a case context, read and written through BSCaseContext.ReadState and
    /// WriteState.
    /// </summary>
    internal class CaseSession
    {
    }
}
