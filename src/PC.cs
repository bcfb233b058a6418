using System;
using UnityEngine;

/// <summary>
/// One player plane from the Planes data. The per-level tables (armorAdds, goldAdds, scoreAdds)
/// have 5 entries and are read at pcLevel-1; attUpCosts[pcLevel-1] pays for the step to the next
/// level, so it has 4 entries.
/// </summary>
public class PC
{
	public GameObject prefab;
	public GameObject skillPrefab;
	public GameObject[] wingman;
	public float[] fireRates;
	public int fireType;
	public int fireLevel;
	public int fireAtt;
	public int dodgeAtt;
	public int dodge;
	public int pcLevel = 1;
	public int buyFire;
	public int buyPreFire;
	public int[] goldAdds;
	public int[] scoreAdds;
	public int armorMax;
	public int goldMax;
	public int scoreMax;
	public Currency[] attUpCosts;
	public Currency buyCost;

	private int[] armorAdds;

	public PC (XMLNode node)
	{
		fireRates = Array.ConvertAll(node.GetValue("@fireRates").Split(','), s => Convert.ToSingle(s));
		fireType = Convert.ToInt32(node.GetValue("@fireType"));
		fireAtt = Convert.ToInt32(node.GetValue("@fireAtt"));
		dodgeAtt = Convert.ToInt32(node.GetValue("@dodgeAtt"));
		dodge = Convert.ToInt32(node.GetValue("@dodge"));
		armorAdds = Ints(node.GetValue("@armorAdds"));
		goldAdds = Ints(node.GetValue("@goldAdds"));
		scoreAdds = Ints(node.GetValue("@scoreAdds"));
		armorMax = Convert.ToInt32(node.GetValue("@armorMax"));
		goldMax = Convert.ToInt32(node.GetValue("@goldMax"));
		scoreMax = Convert.ToInt32(node.GetValue("@scoreMax"));
		// Each cost is "type:value", as a gift's buyCost; one Currency per level, since the
		// level-up tutorial zeroes the one it shows.
		string[] costs = node.GetValue("@attUpCosts").Split(',');
		attUpCosts = new Currency[costs.Length];
		for (int i = 0; i < costs.Length; i++)
		{
			attUpCosts[i] = new Currency(costs[i].Split(':'));
		}
		buyCost = new Currency(node.GetValue("@buyCost").Split(':'));
	}

	private static int[] Ints(string list)
	{
		return Array.ConvertAll(list.Split(','), s => Convert.ToInt32(s));
	}

	// The "next" values exist only below level 5, where the callers read them.
	public int curArmorAdd { get { return armorAdds[pcLevel - 1]; } }
	public int nextArmorAdd { get { return armorAdds[pcLevel]; } }
	public int armorAddFull { get { return armorAdds[armorAdds.Length - 1]; } }
	public int curGoldAdd { get { return goldAdds[pcLevel - 1]; } }
	public int nextGoldAdd { get { return goldAdds[pcLevel]; } }
	public int goldAddFull { get { return goldAdds[goldAdds.Length - 1]; } }
	public int curScoreAdd { get { return scoreAdds[pcLevel - 1]; } }
	public int nextScoreAdd { get { return scoreAdds[pcLevel]; } }
	public int scoreAddFull { get { return scoreAdds[scoreAdds.Length - 1]; } }
}
