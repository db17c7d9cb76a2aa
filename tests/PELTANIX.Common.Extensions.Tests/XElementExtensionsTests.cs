/*
 * Tests XElement helpers: IsValid schema validation, reading attributes and child elements as text
 * or typed values with defaults, deep cloning, removing child elements and escaping text for
 * attributes. Schema declares a single item element with a required int id.
 */
using System.IO;
using System.Xml;
using System.Xml.Linq;
using Xunit;

namespace PELTANIX.Common.Extensions.Tests
{
    public class XElementExtensionsTests
    {
        private const string Schema =
            "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'>" +
            "<xs:element name='item'><xs:complexType><xs:attribute name='id' type='xs:int' use='required'/></xs:complexType></xs:element>" +
            "</xs:schema>";

        [Fact]
        public void IsValidChecksAgainstSchemasFromTextPathsOrReaders()
        {
            var good = XElement.Parse("<item id='3'/>");
            var bad = XElement.Parse("<item id='x'/>");
            // The schema also goes into a temp file so IsValid can take a path; finally removes
            // the file.
            var path = Path.GetTempFileName();
            File.WriteAllText(path, Schema);
            try
            {
                Assert.True(good.IsValid(Schema));
                // An id of "x" is not a valid xs:int.
                Assert.False(bad.IsValid(Schema));
                // An element taken from a larger document is validated on its own.
                Assert.True(XDocument.Parse("<list><item id='3'/></list>").Root.Element("item").IsValid(Schema));
                Assert.True(good.IsValid(path));
                // A root element the schema does not declare fails.
                Assert.False(XElement.Parse("<other/>").IsValid(path));
                Assert.False(bad.IsValid(XmlReader.Create(new StringReader(Schema))));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ReadsAttributesAndElementsWithDefaults()
        {
            var element = XElement.Parse("<a count='5' empty=''><n>7</n><s>text</s><e/></a>");

            Assert.Equal("5", element.GetAttributeValue("count"));
            Assert.Equal(5, element.GetAttributeValue<int>("count"));
            // The typed getter treats an empty attribute as absent and returns the default 9.
            Assert.Equal(9, element.GetAttributeValue("empty", 9));
            Assert.Equal("none", element.GetAttributeValue("missing", "none"));
            Assert.Equal("text", element.GetElementValue("s"));
            Assert.Equal(7, element.GetElementValue<int>("n"));
            // Empty element e gives the default 4; a missing element gives an empty string from
            // the text form.
            Assert.Equal(4, element.GetElementValue("e", 4));
            Assert.Equal("", element.GetElementValue("missing"));
            Assert.True(element.HasAttribute("count"));
            // HasAttribute is false for an attribute that exists but is empty.
            Assert.False(element.HasAttribute("empty"));
        }

        [Fact]
        public void RemovesChildrenAndClonesDeeply()
        {
            var element = XElement.Parse("<a x='1'><b><c/></b><d/><b/><e/>text</a>");

            var clone = element.Clone();
            // Changing the clone deep down leaves the original untouched, which proves the copy is
            // deep.
            clone.Element("b").Element("c").Add(new XAttribute("y", "2"));
            Assert.Equal("<a x=\"1\"><b><c y=\"2\" /></b><d /><b /><e />text</a>", clone.ToString(SaveOptions.DisableFormatting));
            Assert.Null(element.Element("b").Element("c").Attribute("y"));

            // Only the b children go; d, e and the text node stay.
            element.RemoveElements("b");
            Assert.Equal("<a x=\"1\"><d /><e />text</a>", element.ToString(SaveOptions.DisableFormatting));
            // With no name every child element goes, but attributes and text remain.
            element.RemoveElements();
            Assert.Equal("<a x=\"1\">text</a>", element.ToString(SaveOptions.DisableFormatting));
        }

        [Fact]
        public void EncodeForXmlAttributeEscapesMarkup()
        {
            Assert.Equal("&lt;a b=&quot;c&apos;&quot;&gt; &amp;", XElementExtensions.EncodeForXmlAttribute("<a b=\"c'\"> &"));
        }
    }
}
