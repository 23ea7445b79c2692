using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 退出对话框 控制器（在Canvas上）：pops up LayerQuit; its OK button quits the game and its cancel
/// button closes the dialog.
/// </summary>
public class ControllerQuit : MonoBehaviour
{
    GameObject layerQuit;//退出对话框
    Button buttonOk;//确定按钮
    Button buttonCancel;//取消按钮

    void Start()
    {
        layerQuit = transform.FindChild("LayerQuit").gameObject;
        buttonOk = transform.FindChild("LayerQuit/Image/ButtonOk").GetComponent<Button>();
        buttonOk.onClick.AddListener(Application.Quit);//退出游戏
        buttonCancel = transform.FindChild("LayerQuit/Image/ButtonCancel").GetComponent<Button>();
        buttonCancel.onClick.AddListener(CloseDialogQuit);
    }

    /// <summary>
    /// 弹出退出对话框（从0.1放大到1）
    /// </summary>
    public void PopupDialogQuit()
    {
        layerQuit.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        layerQuit.SetActive(true);
        // SetUpdate(true) keeps the pop-up animating when Time.timeScale is zero, as while paused;
        // OutBack overshoots past 1 before settling.
        layerQuit.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f).SetUpdate(true).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// 关闭退出对话框（缩小并隐藏）
    /// </summary>
    void CloseDialogQuit()
    {
        layerQuit.transform.DOScale(new Vector3(0.1f, 0.1f, 1f), 0.15f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(delegate
        {
            layerQuit.SetActive(false);
            // Back to full size after hiding, so the layer is not left at 0.1 if it is shown
            // without PopupDialogQuit.
            layerQuit.transform.localScale = new Vector3(1f, 1f, 1f);
        });
    }
}
