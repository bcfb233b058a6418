/*
 * Static item table filled by GameDataManager, with linear lookups that translate string ids to
 * names and numeric itemIds to string ids. Each lookup returns the first match, or null when
 * nothing matches.
 */
using UnityEngine;  
using System.Collections.Generic;
using System;
	
public class Items {
	public int itemId;
	public string name;
	public string id;
	public int num;
}
	
public class ItemManager : MonoBehaviour {  		
	/// <summary>
	/// The values index UIManager.skillNum when GiftManager grants bomb and shield rewards.
	/// </summary>
	public enum SkillID { Bomb = 0, Shield = 1 }
	
	public static List<Items> items = new List<Items>();
	
	void Start () {
	
	}
	
	public static string GetItemsNameById(string id)
	{
		foreach(Items item in items){			
			if(item.id.Equals(id))
				return item.name;
		}
		return null;
	}
	
	public static string GetIdByItemId(int itemId)
	{
		foreach(Items item in items){			
			if(item.itemId == itemId)
				return item.id;
		}
		return null;
	}
}
