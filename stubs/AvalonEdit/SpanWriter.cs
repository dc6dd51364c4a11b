// Stand-in for the AvalonEdit editor library: the product's copy names its rich text writer
// kjIffltDJ46XwH34tL.SpanWriter. Only the members the program's files use.
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Highlighting;

namespace kjIffltDJ46XwH34tL
{
    /// <summary>
    /// A TextWriter that can also open and close formatted spans. Every BeginSpan is closed by one
    /// EndSpan; the formats a writer does not handle open an unhandled span.
    /// </summary>
    public abstract class SpanWriter : TextWriter
    {
        protected abstract void BeginUnhandledSpan();

        public abstract void EndSpan();

        public abstract void Indent();

        public abstract void Unindent();

        public virtual void BeginSpan(Color foregroundColor)
        {
            BeginUnhandledSpan();
        }

        public virtual void BeginSpan(FontFamily fontFamily)
        {
            BeginUnhandledSpan();
        }

        public virtual void BeginSpan(FontStyle fontStyle)
        {
            BeginUnhandledSpan();
        }

        public virtual void BeginSpan(FontWeight fontWeight)
        {
            BeginUnhandledSpan();
        }

        public virtual void BeginSpan(HighlightingColor highlightingColor)
        {
            BeginUnhandledSpan();
        }

        public virtual void BeginHyperlinkSpan(Uri uri)
        {
            BeginUnhandledSpan();
        }
    }
}
