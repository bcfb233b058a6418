/*
 * Holds one bullet definition read from an XML node's id, name, prefab and buffSize attributes,
 * with id and buffSize converted to int.
 */
using System;
using UnityEngine;

public class Bullet
{
	public int id;
	public string name;
	public string prefab;
	public int buffSize;

	public Bullet (XMLNode node)
	{
		id = Convert.ToInt32(node.GetValue("@id"));
		name = node.GetValue("@name");
		prefab = node.GetValue("@prefab");
		buffSize = Convert.ToInt32(node.GetValue("@buffSize"));
	}
}
