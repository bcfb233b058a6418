using System;
using UnityEngine;

/// <summary>
/// A tab button: a click raises Selected with the tab's index; selectedObj shows while it is chosen.
/// </summary>
public class SVTab : MonoBehaviour
{
	public int index;
	public GameObject selectedObj;

	public event Action<int> Selected;

	void OnClick()
	{
		if (Selected != null)
			Selected(index);
	}

	public void SetStatus(bool selected)
	{
		selectedObj.SetActive(selected);
	}
}
