using System.Collections.Generic;
using System.Xml;

namespace ICSharpCode.AvalonEdit.Folding
{
    /// <summary>
    /// A start tag read by <see cref="XmlStartTagParsing.Parse"/>.
    /// </summary>
    internal interface IChildAll
    {
        IEnumerable<xElement> Attributes { get; }
    }

    /// <summary>
    /// One attribute of a start tag.
    /// </summary>
    internal class xElement
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }

    internal static class XmlStartTagParsing
    {
        /// <summary>
        /// Reads the attributes of the element the reader is on and moves back to the element, so
        /// Name and Depth still describe it. Returns null when the reader is not on an element.
        /// </summary>
        public static IChildAll Parse(this XmlReader reader)
        {
            if (reader.NodeType != XmlNodeType.Element)
                return null;
            List<xElement> attributes = new List<xElement>();
            if (reader.MoveToFirstAttribute())
            {
                do
                {
                    attributes.Add(new xElement { Name = reader.Name, Value = reader.Value });
                }
                while (reader.MoveToNextAttribute());
                reader.MoveToElement();
            }
            return new StartTag { Attributes = attributes };
        }

        private sealed class StartTag : IChildAll
        {
            public IEnumerable<xElement> Attributes { get; set; }
        }
    }
}
