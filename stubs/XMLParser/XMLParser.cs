// Stand-in for the community Unity "XMLParser" script (XMLParser, XMLNode, XMLNodeList), reading with System.Xml.
// Parse returns a root node holding the document element; each node maps "_name" to its tag, "_text" to its own text,
// "@attr" to attribute values and each child tag to an XMLNodeList of those children. A bare "&" is read as text, as the script does.
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using UnityEngine;

public class XMLNode : Hashtable { }

public class XMLNodeList : ArrayList
{
	public new XMLNode this[int index] { get => (XMLNode)base[index]; set => base[index] = value; }
}

public class XMLParser
{
	public XMLNode Parse(string content)
	{
		XMLNode root = new XMLNode { ["_text"] = "" };
		XmlDocument doc = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
		try
		{
			using XmlReader r = XmlReader.Create(new StringReader(Regex.Replace(content ?? "", "&(?!(amp|lt|gt|quot|apos|#[0-9]+|#x[0-9a-fA-F]+);)", "&amp;")), new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore });
			doc.Load(r);
		}
		catch (XmlException e)
		{
			Debug.Log("XMLParser: " + e.Message);
			return root;
		}
		Add(root, doc.DocumentElement);
		return root;
	}

	static void Add(XMLNode parent, XmlElement el)
	{
		XMLNode node = new XMLNode { ["_name"] = el.Name };
		foreach (XmlAttribute a in el.Attributes) node["@" + a.Name] = a.Value;
		string text = "";
		foreach (XmlNode c in el.ChildNodes)
		{
			if (c is XmlElement ce) Add(node, ce);
			else if (c is XmlCharacterData && !(c is XmlComment)) text += c.Value;
		}
		node["_text"] = text;
		if (!(parent[el.Name] is XMLNodeList list)) parent[el.Name] = list = new XMLNodeList();
		list.Add(node);
	}
}
