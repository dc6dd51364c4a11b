using System.Text;
using Cysavik.Kernel;

namespace Caseflow.Sessions
{
    /// <summary>
    /// Per-run state behind a case context, read and written through BSCaseContext.ReadState and
    /// WriteState.
    /// </summary>
    internal class CaseSession
    {
        /// <summary>
        /// Starts with the case's request and respond texts as frames in the given encoding; the
        /// run puts the received frame in MatchData. The unit format and length of the frames are
        /// not part of a case, so the run sets them.
        /// </summary>
        public CaseSession(BSCase c, Encoding encoding)
        {
            this.Case = c;
            this.RequestData = encoding.GetBytes(c.Request ?? "");
            this.RespondData = new byte[BSCase.BSCASE_RESPOND_COUNT][];
            for (int i = 0; i < BSCase.BSCASE_RESPOND_COUNT; i++)
                this.RespondData[i] = encoding.GetBytes(c.Respond[i] ?? "");
        }

        public BSCase Case { get; private set; }

        public byte[] RequestData { get; set; }

        public byte[] MatchData { get; set; }

        public byte[][] RespondData { get; private set; }

        public int MatchIndex { get; set; }

        public int MatchLength { get; set; }

        public BSCaseMatchResult MatchResult { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Set by a script's GotoCase: how many cases to move on from the next one in run order;
        /// 0 goes on as usual.
        /// </summary>
        public int GotoOffset { get; set; }

        public string UnitFormat { get; set; }

        public int UnitLength { get; set; }
    }
}
