/*
 * Broadcasts inventory changes through one static event: every subscriber gets the reason, the
 * item name and a signed amount each time RaiseInventoryChanged runs.
 */
using UnityEngine;

public class EngineNotifications : MonoBehaviour {

	public delegate void InventoryChangedHandler(string reason, string itemName, int amount);
	public static event InventoryChangedHandler InventoryChangedEvent;

	public static void RaiseInventoryChanged (string reason, string itemName, int amount)
	{
		// With no subscribers the event is null, so the check lets the raise do nothing instead of
		// throwing.
		if (InventoryChangedEvent != null) {
			InventoryChangedEvent(reason, itemName, amount);
		}
	}
}
