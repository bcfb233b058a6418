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

	// SelectPlane locks the input before it opens the shop.
	void Start()
	{
		UIManager.isClickButton = false;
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
			SVUIManager.Instance.OpenDialogByName("SelectPlane");
			SVUIManager.Instance.CloseDialog(gameObject);
		}
	}
}
