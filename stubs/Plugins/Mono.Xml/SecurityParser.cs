// Mono.Xml replacement (Mono's SecurityParser, not in .NET): parses XML text into a System.Security.SecurityElement tree by handing on to System.Xml.
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Xml;

namespace Mono.Xml
{
	/// <summary>
	/// LoadXml parses a whole document; ToXml gives its root element. Attribute values and text are
	/// stored escaped, as SecurityElement requires, so Attribute() and Text give them back plain.
	/// Comments, processing instructions and whitespace between elements are skipped. Bad XML throws
	/// SmallXmlParserException with the line and column.
	/// </summary>
	public class SecurityParser
	{
		private SecurityElement root;

		public void LoadXml(string xml)
		{
			root = null;
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreComments = true;
			settings.IgnoreProcessingInstructions = true;
			settings.DtdProcessing = DtdProcessing.Ignore;
			Stack<SecurityElement> stack = new Stack<SecurityElement>();
			using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings)) {
				try {
					while (reader.Read()) {
						switch (reader.NodeType) {
						case XmlNodeType.Element:
							SecurityElement element = new SecurityElement(reader.Name);
							if (reader.MoveToFirstAttribute()) {
								do {
									element.AddAttribute(reader.Name, SecurityElement.Escape(reader.Value));
								} while (reader.MoveToNextAttribute());
								reader.MoveToElement();
							}
							if (stack.Count > 0) {
								stack.Peek().AddChild(element);
							} else {
								root = element;
							}
							if (!reader.IsEmptyElement) {
								stack.Push(element);
							}
							break;
						case XmlNodeType.EndElement:
							stack.Pop();
							break;
						case XmlNodeType.Text:
						case XmlNodeType.CDATA:
							if (stack.Count > 0) {
								stack.Peek().Text = SecurityElement.Escape(reader.Value);
							}
							break;
						}
					}
				}
				catch (XmlException e) {
					root = null;
					throw new SmallXmlParserException(e.Message, e.LineNumber, e.LinePosition);
				}
			}
		}

		public SecurityElement ToXml()
		{
			return root;
		}
	}
}
