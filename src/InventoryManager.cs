/*
 * Counts items by name. After every change it calls EngineNotifications.RaiseInventoryChanged,
 * passing a positive amount for Add and a negative one for Remove.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class InventoryManager : MonoBehaviour
{
	/// <summary>
	/// The inventory is a map from itemName -> quantity
	/// </summary>
	protected Dictionary<string,int> inventory;
	
	/// <summary>
	/// Throws KeyNotFoundException until a "gold" entry exists; CurrentDiamonds behaves the same
	/// for "diamond".
	/// </summary>
	public int CurrentGolds
	{
		get
		{					
			return inventory["gold"];
		}
	}
	
	public int CurrentDiamonds
	{
		get
		{					
			return inventory["diamond"];
		}
	}
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}

	public void Add (string itemName, int amount, string reason="")
	{
		if (itemName == null) {
			throw new System.ArgumentOutOfRangeException("itemName", "must be a positive value");
		}
		// Negative amounts are rejected. Zero is accepted and still raises an event.
		if (amount < 0) {
			throw new System.ArgumentNullException("amount");
		}
		if (inventory.ContainsKey(itemName)) {
			inventory[itemName] += amount;
		}
		else {
			inventory.Add(itemName,amount);
		}
		EngineNotifications.RaiseInventoryChanged(reason,itemName, amount);
	}
	
	public void Remove (string itemName, int amount, string reason="")
	{
		if (itemName == null) {
			throw new System.ArgumentOutOfRangeException("itemName", "must be a positive value");
		}
		// Removal proceeds only when the item exists and holds at least the amount; otherwise
		// ArgumentNullException is thrown and no event is raised. For example, with 5 held,
		// removing 7 throws and removing 5 leaves 0.
		if (inventory.ContainsKey(itemName) && inventory[itemName] >= amount) {
			inventory[itemName] -= amount;
		}
		else {
			throw new System.ArgumentNullException("amount");
		}
		EngineNotifications.RaiseInventoryChanged(reason,itemName, -amount);
	}
}
