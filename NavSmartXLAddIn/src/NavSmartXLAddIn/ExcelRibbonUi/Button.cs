/*
 * Maps one ribbon XML button element for XmlSerializer, binding each string property to the XML
 * attribute of the same name so the ribbon markup can be read into or written from objects.
 */
using System.Xml;
using System.Xml.Serialization;

namespace NavSmartXLAddIn.ExcelRibbonUi
{
    [XmlRoot(ElementName = "button")]
    public class Button
    {
        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; }

        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        [XmlAttribute(AttributeName = "image")]
        public string Image { get; set; }

        [XmlAttribute(AttributeName = "size")]
        public string Size { get; set; }

        /// <summary>
        /// Only the callback's name is held, as a plain string taken straight from the attribute.
        /// </summary>
        [XmlAttribute(AttributeName = "onAction")]
        public string OnAction { get; set; }

        [XmlAttribute(AttributeName = "getVisible")]
        public string GetVisible { get; set; }

        [XmlAttribute(AttributeName = "supertip")]
        public string Supertip { get; set; }

    }
}
