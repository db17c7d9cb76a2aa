/*
 * Adds helpers over the XmlNode model: creating and appending child elements and CDATA sections,
 * reading attributes with defaults or typed conversion, and setting attributes. It also converts
 * between models, from XmlDocument or XmlNode to LINQ to XML through an XmlNodeReader or by
 * writing into a new XDocument, and from XElement back through its reader into a new XmlDocument.
 * The typed attribute reader relies on StringParsersExtensions for its empty check and
 * invariant-culture conversion. RemoveAllNamespaces and ConvertToObject build new objects and
 * leave their input as it was.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace PELTANIX.Common.Extensions
{
    public static class XmlExtensions
    {
        public static XmlNode CreateChildNode(this XmlNode parentNode, string name)
        {

            // An XmlDocument's OwnerDocument is null, so the document itself must create the node
            // when it is the parent; any other parent uses its owner.
            var document = parentNode is XmlDocument ? (XmlDocument) parentNode : parentNode.OwnerDocument;

            XmlNode node = document.CreateElement(name);

            parentNode.AppendChild(node);

            return node;
        }

        public static XmlNode CreateChildNode(this XmlNode parentNode, string name, string namespaceUri)
        {
            
            var document = parentNode is XmlDocument ? (XmlDocument) parentNode : parentNode.OwnerDocument;

            var node = document.CreateElement(name, namespaceUri);

            parentNode.AppendChild(node);

            return node;
        }

        public static XmlCDataSection CreateCDataSection(this XmlNode parentNode)
        {
            return CreateCDataSection(parentNode, string.Empty);
        }

        public static XmlCDataSection CreateCDataSection(this XmlNode parentNode, string data)
        {
            var document = parentNode is XmlDocument ? (XmlDocument)parentNode : parentNode.OwnerDocument;
            
            XmlCDataSection cdataSectionNode = document.CreateCDataSection(data);

            parentNode.AppendChild(cdataSectionNode);

            return cdataSectionNode;
        }

        public static string GetCDataSection(this XmlNode parentNode)
        {

            // Only direct children are checked and the first CDATA section wins; later or nested
            // sections are ignored, and null means there is none.
            foreach (var node in parentNode.ChildNodes)
            {
                var dataNode = node as XmlCDataSection;
                if (dataNode != null)
                    return dataNode.Value;
            }

            return null;
        }

        public static string GetAttribute(this XmlNode node, string attributeName)
        {
            return GetAttribute(node, attributeName, null);
        }

        public static string GetAttribute(this XmlNode node, string attributeName, string defaultValue)
        {

            // A missing attribute gives defaultValue, which is null for the two-argument overload,
            // so callers can tell absent from empty.
            var attribute = node.Attributes[attributeName];
            
            return attribute != null ? attribute.InnerText : defaultValue;
        }

        public static T GetAttribute<T>(this XmlNode node, string attributeName)
        {
            return GetAttribute(node, attributeName, default(T));
        }

        public static T GetAttribute<T>(this XmlNode node, string attributeName, T defaultValue)
        {
            // Reads with a null default, so both a missing attribute and an empty one pass IsEmpty
            // and return defaultValue.
            var value = GetAttribute(node, attributeName);

            if (value.IsEmpty())
                return defaultValue;

            // Conversion failures also return defaultValue: with int and default 0, "42" gives 42,
            // while "abc" gives 0.
            return value.ConvertTo(defaultValue);
        }

        public static void SetAttribute(this XmlNode node, string name, object value)
        {
            // Non-null values are written through ToString, so numbers and dates are formatted
            // with the current culture.
            SetAttribute(node, name, value != null ? value.ToString() : null);
        }

        public static void SetAttribute(this XmlNode node, string name, string value)
        {
            if (node != null)
            {
                // The lookup uses the element's own namespace URI as the attribute's namespace.
                var nodeAtt = node.Attributes[name, node.NamespaceURI];

                if (nodeAtt == null)
                {
                    // An absent attribute is created through the owner document and appended
                    // before its text is set, so a second call updates the same attribute.
                    nodeAtt = node.OwnerDocument.CreateAttribute(name, node.OwnerDocument.NamespaceURI);
                    node.Attributes.Append(nodeAtt);
                }

                nodeAtt.InnerText = value;
            }
        }

        #region Conversion

        /// <summary>
        /// Converts an XmlDocument to an XDocument.
        /// </summary>
        /// <param name="document">The XmlDocument to convert.</param>
        /// <returns>A new XDocument.</returns>
        public static XDocument ToXDocument(this XmlDocument document)
        {
            return document.ToXDocument(LoadOptions.None);
        }

        /// <summary>
        /// Converts an XmlDocument to an XDocument.
        /// </summary>
        /// <param name="document">The XmlDocument to convert.</param>
        /// <param name="options">Object that can be used to indicate whitespace handling behaviors of nodes.</param>
        /// <returns>A new XDocument.</returns>
        public static XDocument ToXDocument(this XmlDocument document, LoadOptions options)
        {
            // The reader walks the existing DOM instead of reparsing text; options decide whether
            // insignificant whitespace, base URI and line information are kept.
            using (var nodeReader = new XmlNodeReader(document))
            {
                return XDocument.Load(nodeReader, options);
            }
        }

        /// <summary>
        /// Converts an XmlNode to an XElement.
        /// </summary>
        /// <param name="node">The XmlNode to convert.</param>
        /// <returns>A new XElement that is equivalent to the XmlNode.</returns>
        public static XElement ToXElement(this XmlNode node)
        {
            return node.ToXElement(LoadOptions.None);
        }

        /// <summary>
        /// Converts an XmlNode to an XElement.
        /// </summary>
        /// <param name="node">The XmlNode to convert.</param>
        /// <param name="options">Object that can be used to indicate whitespace handling behaviors of nodes.</param>
        /// <returns>A new XElement that is equivalent to the XmlNode.</returns>
        public static XElement ToXElement(this XmlNode node, LoadOptions options)
        {
            using (var nodeReader = new XmlNodeReader(node))
            {
                return XElement.Load(nodeReader, options);
            }
        }

        /// <summary>
        /// Writes the node into an empty XDocument and returns its Root; the writer must be
        /// disposed first so the written content is committed to the document.
        /// </summary>
        public static XElement GetXElement(this XmlNode node)
        {
            XDocument xDoc = new XDocument();

            using (XmlWriter xmlWriter = xDoc.CreateWriter())
            {
                node.WriteTo(xmlWriter);
            }

            return xDoc.Root;
        }

        /// <summary>
        /// Returns the whole new XmlDocument rather than its DocumentElement, so callers receive a
        /// document node.
        /// </summary>
        public static XmlNode GetXmlNode(this XElement element)
        {
            using (var xmlReader = element.CreateReader())
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlReader);

                return xmlDoc;
            }
        }

        /// <summary>
        /// Rebuilds the tree with local names only: leaves keep just their text value, and other
        /// elements keep only their child elements, so attributes are dropped; for example
        /// &lt;a:x&gt;&lt;a:y&gt;1&lt;/a:y&gt;&lt;/a:x&gt; becomes
        /// &lt;x&gt;&lt;y&gt;1&lt;/y&gt;&lt;/x&gt;.
        /// </summary>
        public static XElement RemoveAllNamespaces(this XElement element)
        {
            if (!element.HasElements)
            {
                XElement xElement = new XElement(element.Name.LocalName);

                xElement.Value = element.Value;
                return xElement;
            }

            return new XElement(element.Name.LocalName, element.Elements().Select(el => el.RemoveAllNamespaces()));
        }

        public static T ConvertToObject<T>(this XElement element)
        {
            // T needs a public parameterless constructor; this fresh instance is returned when the
            // element is null or has no child elements.
            T val = Activator.CreateInstance<T>();

            if (element != null && element.HasElements)
            {
                var reader = new StringReader(element.ToString());

                // The element's name must match the root name XmlSerializer maps for T, or
                // Deserialize throws InvalidOperationException.
                var xmlSerializer = new XmlSerializer(typeof (T));

                val = (T) xmlSerializer.Deserialize(reader);

            }

            return val;
        }

        #endregion
    }
}
