/*
 * Writes highlighted text as HTML to a wrapped TextWriter. Text passes one character at a time
 * through entity escaping. Each BeginSpan overload writes an opening tag and pushes the matching
 * "</span>" onto a stack. EndSpan pops and writes one closing tag, so spans close in reverse order
 * of opening. Dispose writes every closing tag still open before marking the writer disposed,
 * after which Encoding and Flush throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Media;

namespace HtmlExport
{
    internal class HtmlHighlightWriter : kjIffltDJ46XwH34tL.SpanWriter
    {
        public HtmlHighlightWriter(TextWriter htmlWriter, global::ICSharpCode.AvalonEdit.Highlighting.HtmlOptions options = null)
        {
            this.htmlWriter = htmlWriter;
            // A null options argument falls back to a default HtmlOptions, so BeginSpan(Color) can
            // read TaggingColors without a null check.
            this.options = options ?? new global::ICSharpCode.AvalonEdit.Highlighting.HtmlOptions();
            this.endTagStack = new Stack<String>();
            this.spansClosed = false;
            this.needIndentation = false;
        }

        public override Encoding Encoding
        {
            get
            {
                if (this.isDisposed)
                {
                    throw new ObjectDisposedException(GetType().FullName);
                }
                return this.htmlWriter.Encoding;
            }
        }

        public override void Flush()
        {
            if (this.isDisposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }
            this.htmlWriter.Flush();
        }

        protected override void Dispose(bool disposing)
        {
            // Closing the spans before base disposal keeps the tags balanced even if the caller
            // skipped some EndSpan calls; with two spans still open, "</span></span>" is written
            // here.
            this.CloseAllSpans();
            this.isDisposed = true;
            base.Dispose(disposing);
        }

        /// <summary>
        /// With onlyOne true, at most one tag is popped. On an empty stack nothing is written, so
        /// an EndSpan with no open span has no effect.
        /// </summary>
        private void CloseSpans(bool onlyOne)
        {
            while (this.endTagStack.Count > 0)
            {
                String text = this.endTagStack.Pop();
                this.htmlWriter.Write(text);
                if (onlyOne)
                {
                    break;
                }
            }
        }

        private void CloseAllSpans()
        {
            this.spansClosed = true;
            this.CloseSpans(false);
        }

        public override void Write(char value)
        {
            this.WriteChar(value);
        }

        private void WriteChar(char value)
        {
            // Markup characters are written as entities, so the text stays text in the page.
            this.htmlWriter.Write(System.Security.SecurityElement.Escape(value.ToString()));
            this.needIndentation = (value == '\r') || ('\n' == value);
        }

        public override void Write(String value)
        {
            this.WriteString(value);
        }

        private void WriteIndentation()
        {
            this.htmlWriter.Write(BMWXywKkZWdW6uO7s8S.VLqvG9XKYS(20));
            this.htmlWriter.Write(this.indentationLevel);
            this.htmlWriter.Write(BMWXywKkZWdW6uO7s8S.VLqvG9XKYS(21));
        }

        /// <summary>
        /// A null string writes nothing. Otherwise each character is escaped separately through
        /// WriteChar, so "a&lt;b" is written as "a", "&amp;lt;", "b".
        /// </summary>
        private void WriteString(String value)
        {
            if (value == null)
            {
                return;
            }
            for (Int32 i = 0; i < value.Length; i++)
            {
                this.WriteChar(value[i]);
            }
        }

        public override void Indent()
        {
            // The level is raised before it is written, so the first Indent from zero writes 1.
            this.indentationLevel++;
            this.WriteIndentation();
        }

        public override void Unindent()
        {
            // The level is lowered before it is written; after one Indent, Unindent writes 0.
            this.indentationLevel--;
            this.WriteIndentation();
        }

        /// <summary>
        /// The closing tag is still pushed for span kinds the writer does not render, so the later
        /// EndSpan pops this tag rather than an outer span's.
        /// </summary>
        protected override void BeginUnhandledSpan()
        {
            this.htmlWriter.Write(BMWXywKkZWdW6uO7s8S.VLqvG9XKYS(30));
            this.endTagStack.Push("</span>");
        }

        public override void EndSpan()
        {
            this.CloseSpans(true);
        }

        public override void BeginSpan(Color foregroundColor)
        {
            global::System.String str;
            // With TaggingColors, the colour becomes a class name built from the decimal channels;
            // R=255, G=0, B=128 gives class "color255_0_128". Otherwise it becomes an inline
            // style, with each channel formatted by a table format string.
            if (this.options.TaggingColors)
            {
                str = "<span class=\"color" + foregroundColor.R.ToString() + "_" + foregroundColor.G.ToString() + "_" + foregroundColor.B.ToString() + "\"";
            }
            else
            {
                str = "<span style=\"color: #" + foregroundColor.R.ToString(BMWXywKkZWdW6uO7s8S.VLqvG9XKYS(1)) + foregroundColor.G.ToString(BMWXywKkZWdW6uO7s8S.VLqvG9XKYS(2)) + foregroundColor.B.ToString(BMWXywKkZWdW6uO7s8S.VLqvG9XKYS(3)) + ";\"";
            }
            // Both branches leave the opening tag unterminated, so ">" is appended here before
            // writing.
            this.htmlWriter.Write(str + ">");
            this.endTagStack.Push("</span>");
        }

        public override void BeginSpan(FontFamily fontFamily)
        {
            this.htmlWriter.Write(BMWXywKkZWdW6uO7s8S.VLqvG9XKYS(26));
            this.endTagStack.Push("</span>");
        }

        public override void BeginSpan(FontStyle fontStyle)
        {
            this.htmlWriter.Write(BMWXywKkZWdW6uO7s8S.VLqvG9XKYS(30));
            this.endTagStack.Push("</span>");
        }

        public override void BeginSpan(FontWeight fontWeight)
        {
            this.htmlWriter.Write(BMWXywKkZWdW6uO7s8S.VLqvG9XKYS(36));
            this.endTagStack.Push("</span>");
        }

        /// <summary>
        /// Highlighting colours and hyperlinks both go through BeginUnhandledSpan, so they still
        /// take part in the span stack.
        /// </summary>
        public override void BeginSpan(global::ICSharpCode.AvalonEdit.Highlighting.HighlightingColor highlightingColor)
        {
            this.BeginUnhandledSpan();
        }

        public override void BeginHyperlinkSpan(Uri uri)
        {
            this.BeginUnhandledSpan();
        }

        private readonly TextWriter htmlWriter;

        private readonly global::ICSharpCode.AvalonEdit.Highlighting.HtmlOptions options;

        /// <summary>
        /// The top of the stack is the closing tag of the innermost open span.
        /// </summary>
        private Stack<String> endTagStack;

        /// <summary>
        /// Set only by Dispose and checked by Encoding and Flush.
        /// </summary>
        private bool isDisposed;

        private bool spansClosed;

        private bool needIndentation;

        private Int32 indentationLevel;
    }
}
