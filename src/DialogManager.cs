using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the scene's dialogs by DialogIndex and shows them.
/// </summary>
public class DialogManager : SingletonMono<DialogManager>
{
    public GameObject[] dialogs;
    /// <summary>
    /// The message dialog's text.
    /// </summary>
    public Text messageText;

    public static void Show(DialogIndex index, DialogParams param = null)
    {
        DialogManager manager = SingletonMono<DialogManager>.Instance;
        MessageDialogParams message = param as MessageDialogParams;
        if (message != null)
        {
            manager.messageText.text = message.msg;
        }
        manager.dialogs[(int)index].SetActive(true);
    }
}
