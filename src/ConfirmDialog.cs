/*
 * Reusable confirm/cancel dialog: Setup fills the labels and stores the two callbacks, and
 * ButtonMessage runs the matching callback and closes the dialog. The static Instance points at
 * the live dialog from Start until it is destroyed.
 */
using System;
using UnityEngine;

public class ConfirmDialog : MonoBehaviour
{
    public static ConfirmDialog Instance;

    public UILabel titleLabel;

    public UILabel OKLabel;

    public UILabel messageLabel;

    private Action confimAction;

    private Action cancelAction;

    private void Start()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    private void Update()
    {
        // Escape behaves as cancel.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            ButtonMessage("CancelButton");
        }
    }

    /// <summary>
    /// onCancel is optional; when it is null, cancelling only closes the dialog.
    /// </summary>
    public void Setup(string title, string message, string okString, Action onConfirm, Action onCancel = null)
    {
        // Each label is optional and is skipped when unassigned.
        if (titleLabel != null)
        {
            titleLabel.text = title;
        }
        if (OKLabel != null)
        {
            OKLabel.text = okString;
        }
        if (messageLabel != null)
        {
            messageLabel.text = message;
        }
        confimAction = onConfirm;
        cancelAction = onCancel;
    }

    public void ButtonMessage(string buttonName)
    {
        switch (buttonName)
        {
            // Each callback is cleared after it runs, so a second press before the dialog closes
            // runs nothing. Any other button name is ignored.
            case "ConfimButton":
                if (confimAction != null)
                {
                    confimAction();
                    confimAction = null;
                }
                SVUIManager.Instance.CloseDialog(gameObject, false);
                break;
            case "CancelButton":
                if (cancelAction != null)
                {
                    cancelAction();
                    cancelAction = null;
                }
                SVUIManager.Instance.CloseDialog(gameObject, false);
                break;
        }
    }
}
