/*
 * Pairs a regular expression with the HighlightingColor used for its matches. ToString returns the
 * pattern text and throws NullReferenceException while Regex is unset.
 */
using System;

namespace ICSharpCode.AvalonEdit.Highlighting
{
  [Serializable]
  public class HighlightingRule
  {
    private System.Text.RegularExpressions.Regex regex;
    private HighlightingColor color;

    public System.Text.RegularExpressions.Regex Regex
    {
      get
      {
        return this.regex;
      }
      set
      {
        this.regex = value;
      }
    }

    public HighlightingColor Color
    {
      get
      {
        return this.color;
      }
      set
      {
        this.color = value;
      }
    }

    public override string ToString()
    {
      return this.Regex.ToString();
    }
  }
}
