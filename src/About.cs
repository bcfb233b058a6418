/*
 * Shows an about panel whose tweens open on start and reverse on Return, while the shared
 * UIManager.isClickButton flag locks input as they play. curButton records which action started
 * the tweens, so AnimaFinish knows whether to just unlock input or go back to the main menu.
 */
using UnityEngine;

public class About : MonoBehaviour
{
    public UITweener[] tween;

    public UILabel AboutText;

    private string curButton = "init";

    private void Start()
    {
        // Only on Android is the text replaced from the payment manager; elsewhere the label keeps
        // the text it already has.
        if (Application.platform == RuntimePlatform.Android)
        {
            AboutText.text = PaymentUnityManager.mInstance.GetHelpAbout();
        }
        UIManager.isClickButton = true;
        for (int i = 0; i < tween.Length; i++)
        {
            tween[i].Toggle();
        }
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            ButtonMessage("Return");
        }
    }

    private void AnimaFinish()
    {
        switch (curButton)
        {
            case "init":
                UIManager.isClickButton = false;
                break;
            case "Return":
                SVUIManager.Instance.OpenDialogByName("MainMenu", string.Empty);
                SVUIManager.Instance.CloseDialog(gameObject, false);
                break;
        }
        // Cleared so that a repeated call does nothing until ButtonMessage sets a new action.
        curButton = string.Empty;
    }

    private void ButtonMessage(string name)
    {
        if (!UIManager.isClickButton)
        {
            curButton = name;
            UIManager.isClickButton = true;
            switch (name)
            {
                case "Return":
                    for (int i = 0; i < tween.Length; i++)
                    {
                        tween[i].Toggle();
                    }
                    break;
            }
        }
    }
}
