/*
 * Nickname dialog. OK with empty input shows a message and keeps the dialog open; otherwise the
 * dialog closes and the text goes to GameCenter.UpdateNickName.
 */
using UnityEngine;

public class RenameDialog : MonoBehaviour
{

    public UIInput input;

	public void CloseButton()
    {
        SVUIManager.Instance.CloseDialog(gameObject, false);
    }

    public void OKButton()
    {
        string nickName = input.text;
        if (nickName.Equals(string.Empty))
        {
            UIManager.SetMessage("请输入昵称!");
        }
        else
        {
            SVUIManager.Instance.CloseDialog(gameObject, false);
            GameCenter.Instance.UpdateNickName(nickName);
        }
    }
}
