/*
 * Reads a configuration from an XML element, or writes one into a document.
 */
using System.Xml;

namespace com.peldenia.PC.VDR.Configuration
{
	public interface IXmlElement
	{
		void LoadXml( XmlElement element );
		XmlElement GetXml( XmlDocument document );
	}
}
