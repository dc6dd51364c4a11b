// Stand-in for the AvalonEdit editor library (ICSharpCode.AvalonEdit.Highlighting and .Xshd): only the members the program's files use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit.Highlighting
{
    /// <summary>
    /// Colours and font of highlighted text; null members are left as they are.
    /// </summary>
    public class HighlightingColor
    {
        public HighlightingBrush Foreground { get; set; }

        public HighlightingBrush Background { get; set; }

        public FontWeight? FontWeight { get; set; }

        public FontStyle? FontStyle { get; set; }

        public HighlightingColor Clone()
        {
            return (HighlightingColor)MemberwiseClone();
        }

        /// <summary>
        /// Takes every member that is set in color.
        /// </summary>
        public void MergeWith(HighlightingColor color)
        {
            if (color.Foreground != null)
                Foreground = color.Foreground;
            if (color.Background != null)
                Background = color.Background;
            if (color.FontWeight != null)
                FontWeight = color.FontWeight;
            if (color.FontStyle != null)
                FontStyle = color.FontStyle;
        }
    }

    /// <summary>
    /// A brush used by highlighting.
    /// </summary>
    public abstract class HighlightingBrush
    {
        public abstract Brush GetBrush(ITextRunConstructionContext context);
    }

    /// <summary>
    /// A brush of one colour.
    /// </summary>
    public sealed class SimpleHighlightingBrush : HighlightingBrush
    {
        readonly SolidColorBrush brush;

        public SimpleHighlightingBrush(Color color)
        {
            brush = new SolidColorBrush(color);
            brush.Freeze();
        }

        public override Brush GetBrush(ITextRunConstructionContext context)
        {
            return brush;
        }
    }

    /// <summary>
    /// A part of a text with one highlighting.
    /// </summary>
    public class HighlightedSection
    {
        public int Offset { get; set; }

        public int Length { get; set; }

        public HighlightingColor Color { get; set; }
    }

    /// <summary>
    /// The highlighting of a text: sections that do not overlap, sorted by offset.
    /// </summary>
    public sealed class RichTextModel
    {
        List<HighlightedSection> sections = new List<HighlightedSection>();

        /// <summary>
        /// Gives the range the color, replacing what the range had.
        /// </summary>
        public void SetHighlighting(int offset, int length, HighlightingColor color)
        {
            int end = offset + length;
            List<HighlightedSection> result = new List<HighlightedSection>();
            foreach (HighlightedSection s in sections)
            {
                int sEnd = s.Offset + s.Length;
                if (s.Offset < offset)
                    result.Add(new HighlightedSection { Offset = s.Offset, Length = Math.Min(sEnd, offset) - s.Offset, Color = s.Color });
                if (sEnd > end)
                {
                    int start = Math.Max(s.Offset, end);
                    result.Add(new HighlightedSection { Offset = start, Length = sEnd - start, Color = s.Color });
                }
            }
            if (length > 0)
                result.Add(new HighlightedSection { Offset = offset, Length = length, Color = color });
            sections = result.OrderBy(s => s.Offset).ToList();
        }

        internal IEnumerable<HighlightedSection> GetHighlightedSections(int offset, int length)
        {
            int end = offset + length;
            foreach (HighlightedSection s in sections)
            {
                int start = Math.Max(s.Offset, offset);
                int sEnd = Math.Min(s.Offset + s.Length, end);
                if (start < sEnd)
                    yield return new HighlightedSection { Offset = start, Length = sEnd - start, Color = s.Color };
            }
        }
    }

    /// <summary>
    /// A text with its highlighting.
    /// </summary>
    public class RichText
    {
        readonly string text;
        readonly RichTextModel model;

        public RichText(string text, RichTextModel model = null)
        {
            if (text == null)
                throw new ArgumentNullException("text");
            this.text = text;
            this.model = model ?? new RichTextModel();
        }

        public string Text
        {
            get { return text; }
        }

        public int Length
        {
            get { return text.Length; }
        }

        public IEnumerable<HighlightedSection> GetHighlightedSections(int offset, int length)
        {
            return model.GetHighlightedSections(offset, length);
        }

        /// <summary>
        /// One run per highlighted section, and plain runs for the text between.
        /// </summary>
        public Run[] CreateRuns()
        {
            List<Run> runs = new List<Run>();
            int pos = 0;
            foreach (HighlightedSection s in GetHighlightedSections(0, text.Length))
            {
                if (s.Offset > pos)
                    runs.Add(new Run(text.Substring(pos, s.Offset - pos)));
                Run run = new Run(text.Substring(s.Offset, s.Length));
                if (s.Color != null)
                {
                    if (s.Color.Foreground != null)
                        run.Foreground = s.Color.Foreground.GetBrush(null);
                    if (s.Color.Background != null)
                        run.Background = s.Color.Background.GetBrush(null);
                    if (s.Color.FontWeight != null)
                        run.FontWeight = s.Color.FontWeight.Value;
                    if (s.Color.FontStyle != null)
                        run.FontStyle = s.Color.FontStyle.Value;
                }
                runs.Add(run);
                pos = s.Offset + s.Length;
            }
            if (pos < text.Length)
                runs.Add(new Run(text.Substring(pos)));
            return runs.ToArray();
        }
    }

    /// <summary>
    /// A span of a highlighting rule set (from a start to an end pattern).
    /// </summary>
    [Serializable]
    public class HighlightingSpan
    {
    }

    /// <summary>
    /// Options of the HTML export.
    /// </summary>
    public class HtmlOptions
    {
        /// <summary>
        /// Whether colours are written as class names instead of inline styles.
        /// </summary>
        public bool TaggingColors { get; set; }
    }
}

namespace ICSharpCode.AvalonEdit.Highlighting.Xshd
{
    /// <summary>
    /// An element of a XSHD highlighting definition.
    /// </summary>
    [Serializable]
    public abstract class XshdElement
    {
        public abstract object AcceptVisitor(IXshdVisitor visitor);
    }

    /// <summary>
    /// Visits the elements of a XSHD highlighting definition.
    /// </summary>
    public interface IXshdVisitor
    {
    }
}
