/*
 * Supplies the captions of the AvalonEdit search panel: short symbols for the match-case, regex
 * and close buttons, and plain English words for the others.
 */
using System.Windows;
using ICSharpCode.AvalonEdit.Search;

namespace SearchLocalization
{
  #region Class

  /// <summary>
  /// Each override returns a constant string in place of the base class's caption.
  /// </summary>
  internal class SearchPanelLocalization : ICSharpCode.AvalonEdit.Search.Localization
  {
    #region Attributes

    #endregion

    #region Properties

    /// <summary>
    /// A short "Aa" symbol is used for case matching instead of a word.
    /// </summary>
    public override string MatchCaseText
    {
      get
      {
        return "Aa";
      }
    }

    public override string MatchWholeWordsText
    {
      get
      {
        return "Whole word";
      }
    }

    public override string UseRegexText
    {
      get
      {
        return ".*";
      }
    }

    public override string FindNextText
    {
      get
      {
        return "Next";
      }
    }

    public override string FindPreviousText
    {
      get
      {
        return "Previous";
      }
    }

    /// <summary>
    /// A single "x" serves as the close button label.
    /// </summary>
    public override string CloseSearchPanel
    {
      get
      {
        return "x";
      }
    }

    /// <summary>
    /// The panel shows this before the regex error details.
    /// </summary>
    public override string ErrorText
    {
      get
      {
        return "This regular expression has an error:";
      }
    }

    public override string NoMatchesFoundText
    {
      get
      {
        return "no matches found";
      }
    }

    #endregion

    #region Events

    #endregion

    #region Constructors

    #endregion

    #region Methods

    #endregion

    #region Event handlers
    #endregion
  }

  #endregion
}
