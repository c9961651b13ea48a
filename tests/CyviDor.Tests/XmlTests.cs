/*
 * Tests Eltania.XmlReader.ReadXmlNodes: walking nodes with and without a name filter, reading
 * attributes and text, and reporting failure on bad XML.
 */
using System.Collections.Generic;
using System.Security;
using Xunit;

namespace CyviDor.Tests
{
    public class XmlTests
    {
        [Fact]
        public void XmlReader_walks_every_node_below_the_root_with_its_attributes()
        {
            List<string> seen = new List<string>();
            // Both b nodes count, the one nested in a and the one directly under root, in document
            // order.
            bool ok = Eltania.XmlReader.ReadXmlNodes("<root><a id=\"1\" name=\"x &amp; y\"><b id=\"2\"/></a><b id=\"3\"/></root>",
                "b", (name, element, param) => seen.Add(element.Attribute("id")));
            Assert.True(ok);
            Assert.Equal(new[] { "2", "3" }, seen);

            string text = null;
            Eltania.XmlReader.ReadXmlNodes("<root><a name=\"x &amp; y\">t</a></root>",
                (name, element, param) => text = element.Attribute("name") + "|" + element.Text);
            Assert.Equal("x & y|t", text);
        }

        [Fact]
        public void XmlReader_reports_false_for_unparsable_text()
        {
            // The a element is never closed, so parsing fails and the call returns false.
            Assert.False(Eltania.XmlReader.ReadXmlNodes("<root><a></root>", (name, element, param) => { }));
        }
    }
}
