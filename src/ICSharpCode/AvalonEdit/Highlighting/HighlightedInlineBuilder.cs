/*
 * Builds a formatted rendering of a fixed string by keeping an ascending list of offsets where
 * formatting changes. Each offset is paired, index by index, with a HighlightingColor that applies
 * from that offset up to the next one or to the end of the text. Each range setter checks its
 * arguments, splits the existing segments at both ends of the range through GetIndexForOffset, and
 * then merges or overwrites properties on every segment inside it. ToRichText turns the segments
 * into a RichTextModel, and CreateRuns goes through it to produce WPF runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace ICSharpCode.AvalonEdit.Highlighting
{
    /// <summary>
    /// Helps creating a set of Inlines while preserving highlighting information.
    /// </summary>
    [Obsolete("Use RichText / RichTextModel instead")]
    public sealed class HighlightedInlineBuilder
    {
        readonly string text;
        /// <summary>
        /// Start offsets of the segments in ascending order; the public constructors put 0 first,
        /// so GetIndexForOffset can always find a segment before any other offset.
        /// </summary>
        List<int> stateChangeOffsets = new List<int>();
        /// <summary>
        /// The color of each segment, stored at the same index as its start offset, so both lists
        /// must grow and shrink together.
        /// </summary>
        List<HighlightingColor> stateChangeStack = new List<HighlightingColor>();
        
        /// <summary>
        /// Only solid brushes carry over, as their Color; any other brush type yields null, which
        /// the setters then store for the whole range.
        /// </summary>
        private static HighlightingBrush MakeBrush(Brush brush)
        {
            SolidColorBrush solidBrush = brush as SolidColorBrush;
            if (solidBrush == null)
                return null;
            return new SimpleHighlightingBrush(solidBrush.Color);
        }
        
        /// <summary>
        /// Returns the index of the segment starting at offset, creating that segment if needed;
        /// for offset equal to text.Length it returns Count without inserting, which works as an
        /// exclusive end bound.
        /// </summary>
        private int GetIndexForOffset(int offset)
        {
            if (offset < 0 || offset > text.Length)
                throw new ArgumentOutOfRangeException("offset", offset, "Value must be between 0 and " + text.Length);
            int index = stateChangeOffsets.BinarySearch(offset);
            if (index < 0) {
                index = ~index;
                // Example: offsets [0] on a 10-character text and offset 3 give BinarySearch ~1,
                // so index 1; a clone of segment 0 is inserted there, giving [0,3], with both
                // parts keeping the old color.
                if (offset < text.Length) {
                    // split the state that covers the offset
                    stateChangeStack.Insert(index, stateChangeStack[index - 1].Clone());
                    stateChangeOffsets.Insert(index, offset);
                }
            }
            return index;
        }
        
        /// <summary>
        /// Creates a new HighlightedInlineBuilder instance.
        /// </summary>
        public HighlightedInlineBuilder(string text)
        {
            if (text == null)
                throw new ArgumentNullException("text");
            this.text = text;
            // Starts with one default segment that covers the whole text.
            stateChangeOffsets.Add(0);
            stateChangeStack.Add(new HighlightingColor());
        }
        
        /// <summary>
        /// Creates a HighlightedInlineBuilder using text and highlighting from the specified RichTextModel.
        /// </summary>
        public HighlightedInlineBuilder(RichText text)
        {
            if (text == null)
                throw new ArgumentNullException("text");
            // The parameter shadows the field, so the string is taken from the RichText.
            this.text = text.Text;
            stateChangeOffsets.Add(0);
            stateChangeStack.Add(new HighlightingColor());
            // Sections are merged in order onto the single default segment, splitting it at each
            // section boundary.
            foreach (HighlightedSection section in text.GetHighlightedSections(0, text.Length)) {
                SetHighlighting(section.Offset, section.Length, section.Color);
            }
        }
        
        /// <summary>
        /// Takes the given lists as its state directly, so they must already start at 0, be
        /// ascending and have matching lengths.
        /// </summary>
        private HighlightedInlineBuilder(string text, List<int> offsets, List<HighlightingColor> states)
        {
            this.text = text;
            this.stateChangeOffsets = offsets;
            this.stateChangeStack = states;
        }
        
        /// <summary>
        /// Gets the text.
        /// </summary>
        public string Text {
            get { return text; }
        }
        
        /// <summary>
        /// Sets the HighlightingColor on the specified text range.
        /// </summary>
        public void SetHighlighting(int offset, int length, HighlightingColor color)
        {
            if (offset < 0 || offset > text.Length)
                throw new ArgumentOutOfRangeException("offset", offset, "Value must be between 0 and " + text.Length);
            if (length < 0 || offset + length > text.Length)
                throw new ArgumentOutOfRangeException("length", length, "Value must be between 0 and " + (text.Length - offset));
            // ignore empty highlighting sections
            if (length == 0)
                return;
            // merge highlighting colors
            int startIndex = GetIndexForOffset(offset);
            // The end split happens after the start split; the larger end offset is inserted
            // behind startIndex, so startIndex stays valid, whereas the opposite order would make
            // a stored end index stale.
            int endIndex = GetIndexForOffset(offset + length);
            // Example: offset 3 and length 4 on a 10-character text give offsets [0,3,7], and the
            // loop touches only index 1, the segment from 3 to 7.
            for (int i = startIndex; i < endIndex; i++) {
                // Merging goes through MergeWith, while the setters below overwrite a single
                // property.
                stateChangeStack[i].MergeWith(color);
            }
        }

        /// <summary>
        /// Overwrites only the foreground of each segment in the range and assigns the same
        /// converted brush to all of them.
        /// </summary>
        public void SetForeground(int offset, int length, Brush brush)
        {
            if (offset < 0 || offset > Text.Length)
                throw new ArgumentOutOfRangeException("offset", offset, "Value must be between 0 and " + Text.Length);
            if (length < 0 || offset + length > Text.Length)
                throw new ArgumentOutOfRangeException("length", length, "Value must be between 0 and " + (Text.Length - offset));
            // ignore empty highlighting sections
            if (length == 0)
                return;
            // set foreground colors
            int startIndex = GetIndexForOffset(offset);
            int endIndex = GetIndexForOffset(offset + length);
            HighlightingBrush foreground = MakeBrush(brush);
            for (int i = startIndex; i < endIndex; i++) {
                stateChangeStack[i].Foreground = foreground;
            }
        }

        /// <summary>
        /// Same splitting as SetForeground, but it writes the background property.
        /// </summary>
        public void SetBackground(int offset, int length, Brush brush)
        {
            if (offset < 0 || offset > Text.Length)
                throw new ArgumentOutOfRangeException("offset", offset, "Value must be between 0 and " + Text.Length);
            if (length < 0 || offset + length > Text.Length)
                throw new ArgumentOutOfRangeException("length", length, "Value must be between 0 and " + (Text.Length - offset));
            // ignore empty highlighting sections
            if (length == 0)
                return;
            // set background colors
            int startIndex = GetIndexForOffset(offset);
            int endIndex = GetIndexForOffset(offset + length);
            HighlightingBrush background = MakeBrush(brush);
            for (int i = startIndex; i < endIndex; i++) {
                stateChangeStack[i].Background = background;
            }
        }

        /// <summary>
        /// Sets the weight on each segment in the range and leaves its other properties untouched.
        /// </summary>
        public void SetFontWeight(int offset, int length, FontWeight weight)
        {
            if (offset < 0 || offset > Text.Length)
                throw new ArgumentOutOfRangeException("offset", offset, "Value must be between 0 and " + Text.Length);
            if (length < 0 || offset + length > Text.Length)
                throw new ArgumentOutOfRangeException("length", length, "Value must be between 0 and " + (Text.Length - offset));
            // ignore empty highlighting sections
            if (length == 0)
                return;
            // set font weight
            int startIndex = GetIndexForOffset(offset);
            int endIndex = GetIndexForOffset(offset + length);
            for (int i = startIndex; i < endIndex; i++) {
                stateChangeStack[i].FontWeight = weight;
            }
        }

        /// <summary>
        /// Sets the style on each segment in the range and leaves its other properties untouched.
        /// </summary>
        public void SetFontStyle(int offset, int length, FontStyle style)
        {
            if (offset < 0 || offset > Text.Length)
                throw new ArgumentOutOfRangeException("offset", offset, "Value must be between 0 and " + Text.Length);
            if (length < 0 || offset + length > Text.Length)
                throw new ArgumentOutOfRangeException("length", length, "Value must be between 0 and " + (Text.Length - offset));
            // ignore empty highlighting sections
            if (length == 0)
                return;
            // set font style
            int startIndex = GetIndexForOffset(offset);
            int endIndex = GetIndexForOffset(offset + length);
            for (int i = startIndex; i < endIndex; i++) {
                stateChangeStack[i].FontStyle = style;
            }
        }

        /// <summary>
        /// Creates the text runs using the stored highlighting information.
        /// </summary>
        public Run[] CreateRuns()
        {
            return ToRichText().CreateRuns();
        }
        
        /// <summary>
        /// Creates a RichText object using the stored highlighting information.
        /// </summary>
        public RichText ToRichText()
        {
            RichTextModel model = new RichTextModel();
            for (int i = 0; i < stateChangeOffsets.Count; i++) {
                int offset = stateChangeOffsets[i];
                // Each segment ends where the next one starts, and the last one ends at the end of
                // the text, so the segments tile the text without gaps.
                int end = (i + 1 < stateChangeOffsets.Count) ? stateChangeOffsets[i + 1] : text.Length;
                model.SetHighlighting(offset, end - offset, stateChangeStack[i]);
            }
            return new RichText(text, model);
        }
        
        /// <summary>
        /// Creates a deep copy
        /// </summary>
        public HighlightedInlineBuilder Clone()
        {
            // The default lists from this constructor are replaced by copies whose colors are
            // cloned one by one, so setters on either builder don't change the other.
            var copy = new HighlightedInlineBuilder(text);
            if (this.stateChangeOffsets != null) {
                copy.stateChangeOffsets = new List<int>(this.stateChangeOffsets);
                copy.stateChangeStack = new List<HighlightingColor>(this.stateChangeStack.Select(sc => sc.Clone()));
            }
            return copy;
        }
    }
}
