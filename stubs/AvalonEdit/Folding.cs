// Stand-in for the AvalonEdit editor library (ICSharpCode.AvalonEdit.Folding): only the members the program's files use.
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit.Folding
{
    /// <summary>
    /// Holds the foldings of a document, sorted by start offset.
    /// </summary>
    public class FoldingManager
    {
        internal List<TextView> textViews = new List<TextView>();
        List<FoldingSection> foldings = new List<FoldingSection>();
        int foldingErrorsDisabled;

        /// <summary>
        /// Start of the first folded folding at or after offset, or -1.
        /// </summary>
        public int GetNextFoldedFoldingStart(int offset)
        {
            FoldingSection fs = foldings.FirstOrDefault(f => f.IsFolded && f.StartOffset >= offset);
            return fs != null ? fs.StartOffset : -1;
        }

        /// <summary>
        /// The folded folding starting at offset, or null.
        /// </summary>
        public FoldingSection GetFoldedFolding(int offset)
        {
            return foldings.FirstOrDefault(f => f.IsFolded && f.StartOffset == offset);
        }

        /// <summary>
        /// Foldings with StartOffset &lt;= offset &lt;= EndOffset.
        /// </summary>
        public IEnumerable<FoldingSection> GetFoldingsContaining(int offset)
        {
            return foldings.Where(f => f.StartOffset <= offset && offset <= f.EndOffset).ToList();
        }

        /// <summary>
        /// Replaces the foldings by the new ones (sorted by start). A folding with the same range as an
        /// existing one keeps its folded state. With firstErrorOffset &gt;= 0, the old foldings starting
        /// there or later are kept.
        /// </summary>
        public void UpdateFoldings(IEnumerable<NewFolding> newFoldings, int firstErrorOffset)
        {
            List<FoldingSection> old = foldings;
            foldings = new List<FoldingSection>();
            foreach (NewFolding nf in newFoldings)
            {
                FoldingSection fs = old.FirstOrDefault(f => f.StartOffset == nf.StartOffset && f.EndOffset == nf.EndOffset);
                foldings.Add(fs ?? new FoldingSection(nf.StartOffset, nf.EndOffset) { IsFolded = nf.DefaultClosed });
            }
            if (firstErrorOffset >= 0)
                foldings.AddRange(old.Where(f => f.StartOffset >= firstErrorOffset && !foldings.Contains(f)));
            foldings = foldings.OrderBy(f => f.StartOffset).ToList();
        }

        /// <summary>
        /// Folding errors stay disabled until every returned token is returned.
        /// </summary>
        public ReturnToken DisableFoldingErrors()
        {
            foldingErrorsDisabled++;
            return new ReturnToken(() => foldingErrorsDisabled--);
        }
    }

    /// <summary>
    /// Undoes a temporary change once, when returned.
    /// </summary>
    public sealed class ReturnToken
    {
        System.Action onReturn;

        internal ReturnToken(System.Action onReturn)
        {
            this.onReturn = onReturn;
        }

        public void Return()
        {
            if (onReturn != null)
                onReturn();
            onReturn = null;
        }
    }

    /// <summary>
    /// A range of the document that can be folded.
    /// </summary>
    public sealed class FoldingSection
    {
        internal FoldingSection(int startOffset, int endOffset)
        {
            StartOffset = startOffset;
            EndOffset = endOffset;
        }

        public bool IsFolded { get; set; }

        public int StartOffset { get; private set; }

        public int EndOffset { get; private set; }
    }

    /// <summary>
    /// A folding produced by a folding strategy.
    /// </summary>
    public class NewFolding
    {
        public NewFolding()
        {
        }

        public NewFolding(int start, int end)
        {
            StartOffset = start;
            EndOffset = end;
        }

        public int StartOffset { get; set; }

        public int EndOffset { get; set; }

        public string Name { get; set; }

        public bool DefaultClosed { get; set; }
    }
}
