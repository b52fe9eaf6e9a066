using System.Xml;

namespace NavSmartLib.Helper
{
    /// <summary>Builds and reads the attributes of XML messages.</summary>
    public static class XmlHelper
    {
        public static XmlDocument CreateXmlDocument()
        {
            return new XmlDocument();
        }

        public static XmlAttribute CreateAttribute(XmlNode node, string name, string value)
        {
            XmlAttribute attribute = (node.OwnerDocument ?? (XmlDocument)node).CreateAttribute(name);
            attribute.Value = value;
            node.Attributes.Append(attribute);
            return attribute;
        }

        /// <summary>The attribute's value, or null when the node has no such attribute.</summary>
        public static string GetAttributeValue(XmlNode node, string name)
        {
            return node?.Attributes?[name]?.Value;
        }
    }
}
