/*
 * Contract for objects that build an XmlElement under a caller-given node name.
 */
using System.Xml;

namespace Eltania
{
	public interface IXmlElementWriter
	{
		XmlElement writeXmlElement(string nodeName);
	}
}
