/*
 * Reads a redeem code from an input field and, when it is not empty, closes the dialog and passes
 * the code on; an empty field shows a message and leaves the dialog open.
 */
using UnityEngine;

public class CDKeyDialog : MonoBehaviour
{
    public UIInput input;

    public void CloseButton()
    {
        SVUIManager.Instance.CloseDialog(gameObject, false);
    }

    public void OKButton()
    {
        string code = input.text;
        if (code.Equals(string.Empty))
        {
            UIManager.SetMessage("请输入兑换码！");
            return;
        }
        // Closes first, then hands the code to GameCenter.
        SVUIManager.Instance.CloseDialog(gameObject, false);
        GameCenter.Instance.ExchangeCDKey(code);
    }
}
