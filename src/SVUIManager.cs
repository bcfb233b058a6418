using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens every screen of the game as a dialog by name: the view of that name, put under the UI root,
/// which survives scene loads. OpenDialogs lists the open dialogs, the most recent last.
/// </summary>
public class SVUIManager : MonoBehaviour
{
	public delegate void ChangeOpenDialog(SVDialog dialog, bool add);
	public delegate void DialogOpenHandler(string dialogName);

	public static SVUIManager Instance;
	public static event ChangeOpenDialog ChangeOpenDialogHandler;
	public static event DialogOpenHandler DialogOpenEvent;

	// The page name the analytics logs report as the current screen.
	public string curOpenDialog;

	private List<SVDialog> openDialogs = new List<SVDialog>();

	public List<SVDialog> OpenDialogs
	{
		get { return openDialogs; }
	}

	void Awake()
	{
		Instance = this;
	}

	public GameObject OpenDialogByName(string dialogName, string param = "")
	{
		GameObject dialog = (GameObject)Instantiate(Resources.Load<GameObject>(dialogName));
		dialog.name = dialogName;
		dialog.transform.parent = UIManager.Instance.uiParent;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		SVDialog svDialog = dialog.GetComponent<SVDialog>();
		openDialogs.Add(svDialog);
		curOpenDialog = dialogName;
		if (ChangeOpenDialogHandler != null)
			ChangeOpenDialogHandler(svDialog, true);
		RaiseDialogOpened(dialogName);
		return dialog;
	}

	/// <summary>
	/// A closed dialog is always destroyed: the screens test their own Instance (GameRun, GameWin) and
	/// GiftManager its giftDialog against null once they are closed. The views have no closing
	/// animation, so animated changes nothing.
	/// </summary>
	public void CloseDialog(GameObject dialog, bool animated = true)
	{
		SVDialog svDialog = dialog.GetComponent<SVDialog>();
		openDialogs.Remove(svDialog);
		Destroy(dialog);
		if (ChangeOpenDialogHandler != null)
			ChangeOpenDialogHandler(svDialog, false);
	}

	public void RemoveDialog(SVDialog dialog)
	{
		CloseDialog(dialog.gameObject);
	}

	public static void RaiseDialogOpened(string dialogName)
	{
		if (DialogOpenEvent != null)
			DialogOpenEvent(dialogName);
	}
}
