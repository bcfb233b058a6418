using UnityEngine;

/// <summary>
/// A firing part of a boat: NpcBoat hands it the emitter in flower and aims that emitter from
/// this part's bulletPos muzzles.
/// </summary>
public class BoatCollision : MonoBehaviour
{
	[HideInInspector]
	public FlowerAttribute flower;
	public Transform[] bulletPos;
}
