using UnityEngine;

/// <summary>
/// Parts of a dialog that show in one mode each: parts[0] in mode 1 (the view's own look, real-money
/// prices), parts[1] in mode 2 (gold or diamond prices).
/// </summary>
public class ShowOrHideUI : MonoBehaviour
{
	public GameObject[] parts;

	public void Setup(int mode)
	{
		for (int i = 0; i < parts.Length; i++)
			parts[i].SetActive(i == mode - 1);
	}
}
