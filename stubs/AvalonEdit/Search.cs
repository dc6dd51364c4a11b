// Stand-in for the AvalonEdit editor library (ICSharpCode.AvalonEdit.Search): only the members the program's files use.
namespace ICSharpCode.AvalonEdit.Search
{
    /// <summary>
    /// Captions of the search panel; override to change them.
    /// </summary>
    public class Localization
    {
        public virtual string MatchCaseText { get { return "Match case"; } }

        public virtual string MatchWholeWordsText { get { return "Match whole words"; } }

        public virtual string UseRegexText { get { return "Use regular expressions"; } }

        public virtual string FindNextText { get { return "Find next"; } }

        public virtual string FindPreviousText { get { return "Find previous"; } }

        public virtual string CloseSearchPanel { get { return "Close"; } }

        public virtual string ErrorText { get { return "Error:"; } }

        public virtual string NoMatchesFoundText { get { return "No matches found"; } }
    }
}
