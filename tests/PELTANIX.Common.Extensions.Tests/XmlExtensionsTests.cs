/*
 * Tests the XmlNode and XmlDocument helpers: building child nodes, CDATA sections and attributes;
 * reading attributes as text or typed values with defaults; converting between XmlNode and the
 * LINQ to XML types; stripping namespaces; and deserializing an element into an Item.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using Xunit;

namespace PELTANIX.Common.Extensions.Tests
{
    public class XmlExtensionsTests
    {
        public class Item
        {
            public int Id { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Loads xml and returns its root element.
        /// </summary>
        private static XmlNode Parse(string xml)
        {
            var document = new XmlDocument();
            document.LoadXml(xml);
            return document.DocumentElement;
        }

        [Fact]
        public void BuildsChildNodesCDataAndAttributes()
        {
            var document = new XmlDocument();
            // On a document, CreateChildNode adds the document element; on an element it appends a
            // child, here in default namespace urn:x.
            var root = document.CreateChildNode("root");
            var child = root.CreateChildNode("child", "urn:x");
            child.CreateCDataSection("a<b");
            root.SetAttribute("count", (object)3);
            // Setting count a second time replaces the value, so only 4 appears in the output.
            root.SetAttribute("count", "4");

            Assert.Equal("<root count=\"4\"><child xmlns=\"urn:x\"><![CDATA[a<b]]></child></root>", document.OuterXml);
            Assert.Equal("a<b", child.GetCDataSection());
            // With no CDATA child GetCDataSection gives null; CreateCDataSection with no text adds
            // an empty one.
            Assert.Null(root.GetCDataSection());
            Assert.Equal("", root.CreateCDataSection().Value);
        }

        [Fact]
        public void GetAttributeReadsTextOrTypedValues()
        {
            var node = Parse("<root count='5' ratio='1.5' flag='true' day='Friday' bad='x' empty='' text='a &amp; b'/>");

            Assert.Equal("a & b", node.GetAttribute("text"));
            // The text form gives null for a missing attribute.
            Assert.Null(node.GetAttribute("missing"));
            Assert.Equal(5, node.GetAttribute<int>("count"));
            Assert.Equal(1.5, node.GetAttribute<double>("ratio"));
            Assert.True(node.GetAttribute<bool>("flag"));
            // Enum values are parsed from their names.
            Assert.Equal(DayOfWeek.Friday, node.GetAttribute<DayOfWeek>("day"));
            Assert.Equal(9, node.GetAttribute("missing", 9));
            // Missing and unconvertible attributes both give the default.
            Assert.Equal(9, node.GetAttribute("bad", 9));
            // An empty attribute falls back to the default even for string.
            Assert.Equal("none", node.GetAttribute<string>("empty", "none"));
        }

        [Fact]
        public void ConvertsBetweenXmlNodesAndXElements()
        {
            var document = new XmlDocument();
            document.LoadXml("<a x='1'><b>2</b></a>");

            Assert.Equal("<a x=\"1\"><b>2</b></a>", document.ToXDocument().Root.ToString(SaveOptions.DisableFormatting));
            Assert.Equal("2", document.DocumentElement.ToXElement().Element("b").Value);
            Assert.Equal("1", document.DocumentElement.GetXElement().Attribute("x").Value);
            Assert.Equal("<a x=\"1\"><b>2</b></a>", XElement.Parse("<a x='1'><b>2</b></a>").GetXmlNode().OuterXml);
        }

        [Fact]
        public void RemoveAllNamespacesKeepsLocalNamesAndValues()
        {
            var element = XElement.Parse("<p:x xmlns:p='urn:p' a='1'><p:y>1</p:y><z xmlns='urn:z'>2</z></p:x>");

            // Prefixes and default namespaces are dropped from every element, and the attribute a
            // is gone from the output too.
            Assert.Equal("<x><y>1</y><z>2</z></x>", element.RemoveAllNamespaces().ToString(SaveOptions.DisableFormatting));
        }

        [Fact]
        public void ConvertToObjectDeserializesTheElement()
        {
            var item = XElement.Parse("<Item><Id>4</Id><Name>pen</Name></Item>").ConvertToObject<Item>();

            Assert.Equal(4, item.Id);
            Assert.Equal("pen", item.Name);
            // A null element still yields an Item, with Name null, rather than throwing.
            Assert.Null(((XElement)null).ConvertToObject<Item>().Name);
        }
    }
}
