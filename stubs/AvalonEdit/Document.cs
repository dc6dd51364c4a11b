// Stand-in for the AvalonEdit editor library (ICSharpCode.AvalonEdit.Document): only the members the program's files use.
using System;
using System.Collections.Generic;
using System.IO;

namespace ICSharpCode.AvalonEdit.Document
{
    /// <summary>
    /// Text held with the offsets of its lines. Lines end at "\r\n", "\r" or "\n".
    /// </summary>
    public sealed class TextDocument
    {
        string text = string.Empty;
        List<DocumentLine> lines = new List<DocumentLine> { new DocumentLine(0, 0, 0) };

        public TextDocument()
        {
        }

        public TextDocument(string text)
        {
            Text = text;
        }

        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? string.Empty;
                lines = new List<DocumentLine>();
                int start = 0;
                for (int i = 0; i < text.Length; i++)
                {
                    if (text[i] != '\r' && text[i] != '\n')
                        continue;
                    int delimiter = text[i] == '\r' && i + 1 < text.Length && text[i + 1] == '\n' ? 2 : 1;
                    lines.Add(new DocumentLine(start, i - start, delimiter));
                    i += delimiter - 1;
                    start = i + 1;
                }
                lines.Add(new DocumentLine(start, text.Length - start, 0));
            }
        }

        public int LineCount
        {
            get { return lines.Count; }
        }

        /// <summary>
        /// Gets the line with the 1-based number.
        /// </summary>
        public DocumentLine GetLineByNumber(int number)
        {
            if (number < 1 || number > lines.Count)
                throw new ArgumentOutOfRangeException("number", number, "Value must be between 1 and " + lines.Count);
            return lines[number - 1];
        }

        /// <summary>
        /// Offset of the 1-based line and column; the column is kept inside the line.
        /// </summary>
        public int GetOffset(int line, int column)
        {
            DocumentLine docLine = GetLineByNumber(line);
            return docLine.Offset + Math.Min(Math.Max(column - 1, 0), docLine.Length);
        }

        public TextReader CreateReader()
        {
            return new StringReader(text);
        }
    }

    /// <summary>
    /// A line of a <see cref="TextDocument"/>.
    /// </summary>
    public sealed class DocumentLine
    {
        internal DocumentLine(int offset, int length, int delimiterLength)
        {
            Offset = offset;
            Length = length;
            TotalLength = length + delimiterLength;
        }

        public int Offset { get; private set; }

        /// <summary>
        /// Length without the line delimiter.
        /// </summary>
        public int Length { get; private set; }

        /// <summary>
        /// Length with the line delimiter.
        /// </summary>
        public int TotalLength { get; private set; }
    }

    /// <summary>
    /// A range of a document.
    /// </summary>
    public interface ISegment
    {
    }

    /// <summary>
    /// A segment that moves with the document.
    /// </summary>
    public sealed class AnchorSegment : ISegment
    {
    }

    /// <summary>
    /// An operation the undo stack can undo and redo.
    /// </summary>
    public interface IUndoableOperation
    {
        void Undo();

        void Redo();
    }

    /// <summary>
    /// The undo history of a document.
    /// </summary>
    public sealed class UndoStack
    {
    }
}
