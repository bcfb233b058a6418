// Stand-in for the common Unity "XMLParser" script (XMLParser/XMLNode/XMLNodeList), done with System.Xml.
using System.Collections;
using System.Xml;

public class XMLParser
{
	// The returned document node holds the root element under its name, as a one-item list.
	public XMLNode Parse(string content)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(content);
		XMLNode node = new XMLNode();
		Add(node, doc.DocumentElement);
		return node;
	}

	// An element becomes a node with "@name" attribute keys, a "_text" key (only when it has text)
	// and, per child element name, a list of child nodes.
	private static void Add(XMLNode parent, XmlElement e)
	{
		XMLNode node = new XMLNode();
		foreach (XmlAttribute a in e.Attributes) node["@" + a.Name] = a.Value;
		string text = null;
		foreach (XmlNode c in e.ChildNodes)
		{
			if (c is XmlElement) Add(node, (XmlElement)c);
			else if (c is XmlText || c is XmlCDataSection) text += c.Value;
		}
		if (text != null) node["_text"] = text;
		XMLNodeList list = parent[e.Name] as XMLNodeList;
		if (list == null) parent[e.Name] = list = new XMLNodeList();
		list.Add(node);
	}
}

public class XMLNode : Hashtable
{
	public XMLNodeList GetNodeList(string path) { return Find(path) as XMLNodeList; }

	public string GetValue(string path) { return Find(path) as string; }

	// Path steps are split on '>': a number indexes a list, any other step is a key of a node.
	// A missing step gives null.
	private object Find(string path)
	{
		object o = this;
		foreach (string step in path.Split('>'))
		{
			XMLNodeList list = o as XMLNodeList;
			int i;
			if (list != null && int.TryParse(step, out i)) o = (uint)i < (uint)list.Count ? list[i] : null;
			else if (o is XMLNode) o = ((XMLNode)o)[step];
			else return null;
		}
		return o;
	}
}

public class XMLNodeList : ArrayList
{
}
