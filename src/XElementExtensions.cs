using System;
using System.IO;
using System.Linq;
using System.Security;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace PELTANIX.Common.Extensions
{
    public static class XElementExtensions
    {

        /// <summary>
        /// Validates the specified file path.
        /// </summary>
        /// <param name="xEl">The xml element.</param>
        /// <param name="schemaPath">The path to the schema xsd file.  This param supports passing in xsd contents directly</param>
        /// <returns></returns>
        public static bool IsValid(this XElement xEl,
                                   params string[] schemaPath)
        {
            var schemas = new XmlSchemaSet();

            foreach (var schemaSource in schemaPath)
            {
                // Any value containing "<" is treated as inline XSD text; otherwise it is opened
                // as a path or URI.
                if (schemaSource.Contains("<"))
                {
                    schemas.Add(String.Empty, XElement.Parse(schemaSource).CreateReader());
                }
                else
                {
                    using (var reader = XmlReader.Create(schemaSource))
                    {
                        schemas.Add(String.Empty, reader);
                    }
                }
            }

            return CompareToSchemas(xEl, schemas);
        }

        public static bool IsValid(this XElement xEl, params XmlReader[] schemaReader)
        {
            var schemas = new XmlSchemaSet();

            foreach (var reader in schemaReader)
            {
                schemas.Add(String.Empty, reader);
            }

            return CompareToSchemas(xEl, schemas);
        }

        private static bool CompareToSchemas(XElement xEl, XmlSchemaSet schemas)
        {
            var errors = false;

            // Validate works on an XDocument, so the element is first reparsed into a new
            // document of its own; the rest of an owning document is not validated.
            var doc = XDocument.Parse(xEl.ToString());

            // Passing a handler stops Validate from throwing. Warnings as well as errors mark the
            // element invalid.
            doc.Validate(schemas, (o, e) => { errors = true; });

            return !errors;
        }

        public static string GetAttributeValue(this XElement xEl, XName attName, string defaultReturn)
        {
            var att = xEl.Attribute(attName);

            if (att == null)
                return defaultReturn;

            return att.Value;
        }

        public static string GetAttributeValue(this XElement xEl, XName attName)
        {
            return GetAttributeValue(xEl, attName, String.Empty);
        }

        public static T GetAttributeValue<T>(this XElement xEl, XName attName, T defaultReturn)
        {
            var att = xEl.GetAttributeValue(attName, String.Empty);

            // An empty attribute counts as missing: count="" returns defaultReturn, while
            // count="5" as int returns 5.
            if (att == String.Empty)
                return defaultReturn;

            // Convert.ChangeType uses the current culture and throws on text that does not convert
            // to T.
            return (T)Convert.ChangeType(att, typeof(T));
        }

        public static T GetAttributeValue<T>(this XElement xEl, XName attName)
        {
            return GetAttributeValue(xEl, attName, default(T));
        }

        public static string GetElementValue(this XElement xEl, XName elName, string defaultReturn)
        {
            var elm = xEl.Element(elName);

            if (elm == null)
                return defaultReturn;

            // Value concatenates the text of all descendants, not only direct text.
            return elm.Value;
        }

        public static string GetElementValue(this XElement xEl, XName elName)
        {
            return GetElementValue(xEl, elName, String.Empty);
        }

        public static T GetElementValue<T>(this XElement xEl, XName elName, T defaultReturn)
        {
            var elm = xEl.GetElementValue(elName, String.Empty);

            // An element with empty text counts as missing and returns defaultReturn.
            if (elm == String.Empty)
                return defaultReturn;

            return (T)Convert.ChangeType(elm, typeof(T));
        }

        public static T GetElementValue<T>(this XElement xEl, XName elName)
        {
            return GetElementValue(xEl, elName, default(T));
        }

        /// <summary>
        /// Removes all child elements of the element.
        /// </summary>
        public static void RemoveElements(this XElement xEl)
        {
            // The children are copied to an array first, so removing them does not disturb the
            // live Elements() enumeration.
            var candidates = xEl.Elements().ToArray();
            foreach (var candidate in candidates)
            {
                candidate.Remove();
            }
        }

        /// <summary>
        /// Removes all child elements of the element with the given name.
        /// </summary>
        public static void RemoveElements(this XElement xEl, XName name)
        {
            var candidates = xEl.Elements(name).ToArray();
            foreach (var candidate in candidates)
            {
                candidate.Remove();
            }
        }

        /// <summary>
        /// Provides the ability to clone an element
        /// </summary>
        /// <param name="element"></param>
        /// <seealso cref="http://muhimbi.com/blog/2013/07/best-way-to-clone-an-xelement/"/>
        /// <returns></returns>
        public static XElement Clone(this XElement element)
        {
            // Attributes and non-element nodes already have a parent, so LINQ to XML copies them
            // when they are added. Child elements recurse through Clone.
            return new XElement(
                element.Name,
                element.Attributes(),
                element.Nodes().Select(n =>
                                           {
                                               var childElement = n as XElement;
                                               return childElement != null ? Clone(childElement) : n;
                                           }));
        }

        /// <summary>
        /// Useful if you are building a widget with JavaScript and need to inject an element entity into a tag attribute.
        /// 
        /// If for example you have a '&lt;eac:relatedResource&gt;' element you will want to escape it so that when you inject into the field
        /// it will read correctly. If you pass the element into this field it will insert '&amp;lt;eac:relatedResource&amp;gt;' when you place this runtime
        /// value into the field that you want.
        /// </summary>
        /// <param name="text"></param>
        /// <see cref="http://msdn.microsoft.com/en-us/library/f81jbzys.aspx"/>
        /// <see cref="http://stackoverflow.com/questions/14210733/escaping-xml-for-use-as-xml-attribute"/>
        /// <returns></returns>
        public static string EncodeForXmlAttribute(string text)
        {
            // Replaces <, >, &, " and ' with entity references, so "<a>" becomes "&lt;a&gt;".
            return SecurityElement.Escape(text);
        }

        public static bool HasAttribute(this XElement xEl, XName attName)
        {
            var val = xEl.GetAttributeValue(attName);

            // An attribute that is present but empty is reported as absent.
            return !String.IsNullOrEmpty(val);
        }
    }
}
