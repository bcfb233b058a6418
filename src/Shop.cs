using UnityEngine;

/// <summary>
/// The shop screen. It sells nothing of its own; Return goes back to the plane screen.
/// </summary>
public class Shop : MonoBehaviour
{
	public static Shop Instance;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
			ButtonMessage("Return");
	}

	void ButtonMessage(string name)
	{
		if (name == "Return")
		{
			UIManager.isClickButton = false;
			SVUIManager.Instance.OpenDialogByName("SelectPlane");
			SVUIManager.Instance.CloseDialog(gameObject);
		}
	}
}
