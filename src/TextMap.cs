using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by key, read once from the TextAsset Data/TextMap (Texts>Text with @key and @value).
/// </summary>
public static class TextMap
{
	private static Dictionary<string, string> texts;

	public static string GetValue(string key)
	{
		if (texts == null)
		{
			texts = new Dictionary<string, string>();
			XMLNodeList nodeList = new XMLParser().Parse(Resources.Load<TextAsset>("Data/TextMap").text).GetNodeList("Texts>0>Text");
			for (int i = 0; i < nodeList.Count; i++)
			{
				XMLNode node = nodeList[i] as XMLNode;
				texts[node.GetValue("@key")] = node.GetValue("@value");
			}
		}
		return texts[key];
	}
}
