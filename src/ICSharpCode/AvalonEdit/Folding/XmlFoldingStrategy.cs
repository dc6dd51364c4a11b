/*
 * Builds folding regions for XML text in a TextDocument by streaming it through an XmlReader: each
 * non-empty element and each comment becomes a NewFolding, labelled from the element's attributes.
 * CreateNewFoldings walks the top-level nodes. For each element it hands the same reader to
 * ReadEndTag, which recurses into child elements and sets the end of its folding when it meets the
 * matching end tag at the same depth. GetOffset turns reader line and column positions into
 * document offsets. A parse error stops the scan and its offset is reported, and the foldings
 * found so far are kept; UpdateFoldings passes both to a FoldingManager.
 */
using ICSharpCode.AvalonEdit.Document;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ICSharpCode.AvalonEdit.Folding
{
    /// <summary>
    /// Creates XML foldings for a document.
    /// </summary>
    public class XmlFoldingStrategy
    {
        /// <summary>
        /// Creates a new XmlFoldingStrategy.
        /// </summary>
        public XmlFoldingStrategy()
        {
        }
        /// <summary>
        /// Defaults to true; when false, every element folding is labelled "..." whatever its
        /// attributes.
        /// </summary>
        bool _showAttributesWhenFolded = true;
        public bool ShowAttributesWhenFolded
        {
            get { return this._showAttributesWhenFolded; }
            set { this._showAttributesWhenFolded = value; }
        }
        /// <summary>
        /// Create <see cref="NewFolding"/>s for the specified document and updates the folding manager
        /// with them.
        /// </summary>
        public void UpdateFoldings(FoldingManager manager, TextDocument document)
        {
            int firstErrorOffset;
            IEnumerable<NewFolding> newFoldings = CreateNewFoldings(document, out firstErrorOffset);
            // The error offset is -1 after a full parse; otherwise it is the position where an
            // XmlException stopped reading.
            manager.UpdateFoldings(newFoldings, firstErrorOffset);
        }
        /// <summary>
        /// Create <see cref="NewFolding"/>s for the specified document.
        /// </summary>
        public IEnumerable<NewFolding> CreateNewFoldings(TextDocument document, out int firstErrorOffset)
        {
            XmlTextReader reader = new XmlTextReader(document.CreateReader());
            reader.XmlResolver = null; // prevent selection of external resources
            return CreateNewFoldings(document, reader, out firstErrorOffset);
        }
        /// <summary>
        /// Elements get a folding only when the reader supplies IXmlLineInfo. Each node is read
        /// once, and the reader is left at its end or at the error.
        /// </summary>
        public IEnumerable<NewFolding> CreateNewFoldings(TextDocument document, XmlReader reader, out int firstErrorOffset)
        {
            List<NewFolding> newFoldings = new List<NewFolding>();

            try
            {
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            IXmlLineInfo info = reader as IXmlLineInfo;
                            if (info != null)
                            {
                                // The reader reports an element at its name, one past '<', hence
                                // the minus one; for '<Root>' with '<' at offset 10, tagStart is
                                // 10.
                                int tagStart = GetOffset(document, info.LineNumber, info.LinePosition) - 1;
                                // An empty element has no content to fold; the scan goes on.
                                if (reader.IsEmptyElement)
                                    break;


                                int tagEnd = 0;
                                IChildAll startTag = reader.Parse();
                                if (startTag!=null)
                                {
                                    string attString = "";
                                    if (this.ShowAttributesWhenFolded) attString = GetImportantAttributeString(startTag.Attributes.ToList());
                                    if (string.IsNullOrEmpty(attString)) attString = "...";
                                    else attString = ".. " + attString+" ..";
                                    // The fold starts at tagStart plus the name length plus 2. For
                                    // '<Root>' at 10 that is 16, just past '>'; with attributes it
                                    // lands one past the space after the name. The end offset
                                    // equals this start until ReadEndTag finds the closing tag.
                                    newFoldings.Add(new NewFolding(tagStart, tagEnd = tagStart + (reader.Name.Length + 2))
                                    {
                                        DefaultClosed = false,
                                        StartOffset = tagEnd,
                                        Name = attString
                                    });
                                    // ReadEndTag consumes this element's children and end tag from
                                    // the same reader, so the outer loop resumes after the
                                    // element.
                                    ReadEndTag(reader.Name, reader.Depth, newFoldings, document, reader);
                                }
                            }
                            break;

                        case XmlNodeType.Comment:
                            IXmlLineInfo commentInfo = reader as IXmlLineInfo;
                            // The reader reports a comment at its text, past "<!--", so the fold
                            // starts 4 before. Without line info, it starts at offset 0.
                            int startOffset = commentInfo != null && commentInfo.LineNumber
                             > 0 ? document.GetOffset(commentInfo.LineNumber, commentInfo.LinePosition) - 4 : 0;
                            // A non-empty comment ends at its start plus 7 plus the text length,
                            // covering '<!--', the text and '-->'; '<!--ab-->' at offset 20 ends
                            // at 29.
                            newFoldings.Add(new NewFolding()
                            {
                                DefaultClosed = false,
                                StartOffset = startOffset,
                                EndOffset = reader.Value == ""
                                ? startOffset + 5 : startOffset + 7 + reader.Value.Length

                            });
                            break;
                    };
                }

                // Reached only when Read returns false without throwing.
                firstErrorOffset = -1;
            }
            catch (XmlException ex)
            {

                // The foldings gathered before the error are still returned.
                firstErrorOffset = GetOffset(document, ex.LineNumber, ex.LinePosition);
            }

            // Comments and nested elements are appended as they are met; the sort puts the list in
            // start-offset order, which FoldingManager.UpdateFoldings expects.
            newFoldings.Sort((a, b) => a.StartOffset.CompareTo(b.StartOffset));

            return newFoldings;
        }

        private void ReadEndTag(string startTag, int depth, List<NewFolding> newFoldings, TextDocument document, XmlReader reader)
        {
            // The folding for startTag is the last one added before this call. Its index is kept
            // because nested elements and comments are appended after it.
            int foldingIndex = newFoldings.Count - 1;
            // If the reader runs out before a matching end tag, that folding keeps an end offset
            // equal to its start.
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        IXmlLineInfo info = reader as IXmlLineInfo;
                        if (info != null)
                        {
                            if (reader.IsEmptyElement) continue;
                            // Elements more than one level down are normally handled by the
                            // recursive call for their parent. They reach this point only when
                            // that parent's Parse returned null, and they are skipped.
                            if (reader.Depth > depth + 1) continue;
                            int tagStart = GetOffset(document, info.LineNumber, info.LinePosition) - 1;
                            int tagEnd = 0;
                            IChildAll startTag3 = reader.Parse();
                            if (startTag3 != null)
                            {
                                string attString1 = "";
                                if (this.ShowAttributesWhenFolded) attString1 = GetImportantAttributeString(startTag3.Attributes.ToList());
                                if (string.IsNullOrEmpty(attString1)) attString1 = "...";
                                else attString1 = ".. " + attString1 + " ..";
                                newFoldings.Add(new NewFolding(tagStart, tagEnd = tagStart + (reader.Name.Length + 2))
                                {
                                    DefaultClosed = false,
                                    StartOffset = tagEnd,
                                    Name = attString1
                                });
                                ReadEndTag(reader.Name, reader.Depth, newFoldings, document, reader);
                            }
                        }
                        break;
                    case XmlNodeType.EndElement:
                        // An end tag closes this folding only if its name matches, ignoring case,
                        // and it sits at the element's own depth; other end tags are passed over.
                        if (string.Equals(startTag, reader.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            if (reader.Depth == depth)
                            {
                                try
                                {
                                    IXmlLineInfo info2 = reader as IXmlLineInfo;
                                    if (info2 != null)
                                    {
                                        int endTagEnd1 = GetOffset(document, info2.LineNumber
                                      , info2.LinePosition) + reader.Name.Length + 2;
                                        // The end element is reported at its name, after '</'. For
                                        // '</Root>' with '<' at 100, the name is at 102, and
                                        // 102+4+2-1 = 107, just past '>'.
                                        newFoldings[foldingIndex].EndOffset = endTagEnd1 - 1;
                                    }
                                    // Returning hands control back to the caller's loop. An
                                    // exception here is swallowed and the method still returns.
                                    return;
                                }
                                catch { }
                                return;
                            }

                        }

                        break;
                    case XmlNodeType.Comment:
                        IXmlLineInfo commentInfo = reader as IXmlLineInfo;
                        int startOffset = commentInfo != null && commentInfo.LineNumber
                         > 0 ? document.GetOffset(commentInfo.LineNumber, commentInfo.LinePosition) - 4 : 0;
                        newFoldings.Add(new NewFolding()
                        {
                            DefaultClosed = false,
                            StartOffset = startOffset,
                            EndOffset = reader.Value == ""
                           ? startOffset + 5 : startOffset + 7 + reader.Value.Length
                        });
                        break;
                };
            }
        }
        /// <summary>
        /// Picks one attribute for the folded label. First choice is a non-empty attribute named
        /// Name in any case; next, a non-empty one whose lower-cased name ends in "id", such as
        /// ItemId; otherwise the first attribute as "name = value". With no attributes or on any
        /// exception it returns null, which callers turn into "...". Name="ok" Width="5" gives
        /// "Name=ok", shown as ".. Name=ok ..".
        /// </summary>
        string GetImportantAttributeString(List<xElement>attributes)
        {
            try
            {
                string nameAtt = attributes.ToList().FirstOrDefault(att => string.Equals(att.Name, "Name", StringComparison.OrdinalIgnoreCase))?.Value;
                if (!string.IsNullOrEmpty(nameAtt)) return "Name=" + nameAtt;
                string idAtt = attributes.ToList().FirstOrDefault(att => att.Name.ToLower().EndsWith("id"))?.Value;
                if (!string.IsNullOrEmpty(idAtt)) return "Id=" + idAtt;
                var firstAtt = attributes.FirstOrDefault();
                if(firstAtt != null)
                {
                    return firstAtt.Name + " = " + firstAtt.Value;
                }
                return null;
            }
            catch { return null; }
        }
        int GetOffset(TextDocument document, int line, int column)
        {
            try
            {
                if (line < 1 || line > document.LineCount) return 0;
                DocumentLine docLine = document.GetLineByNumber(line);
                return docLine.Offset + Math.Max(0, column - 1);
            }
            catch { return -1; }
            
        }
    }
}
