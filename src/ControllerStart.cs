/*
 * Drives the start panel. Awake fills the level table, and Start wires the exit button to the
 * parent's quit dialog and the start button to a shrink-and-hide tween.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.PanelStart;
using DG.Tweening;
using LitJson;

/// <summary>
/// 面板开始 控制器 
/// </summary>
public class ControllerStart : MonoBehaviour
{
    Button buttonExit;//退出按钮
    Button buttonIn;//开始按钮
    ControllerQuit controllerQuit;//面板退出控制器
    public List<Level> levelList = new List<Level>();//关卡信息（静态）


    void Awake()
    {
        // Done in Awake so levelList is filled before any component's Start or later click reads
        // it by chapter index.
        LevelTableParse.Initiate();
        levelList = LevelTableParse.levelList;
    }
    void Start()
    {
        controllerQuit = transform.parent.GetComponent<ControllerQuit>();//面板退出控制器
        buttonExit = transform.FindChild("Exit").GetComponent<Button>();//取消按钮
        buttonExit.onClick.AddListener(() =>
        {
            controllerQuit.PopupDialogQuit();
        });//添加取消按钮右监听（弹出dialog）

        buttonIn = transform.FindChild("In").GetComponent<Button>();//开始按钮
        buttonIn.onClick.AddListener(StartSelectChapter);//添加按钮右监听（开始流程——选章节）
    }

    /// <summary>
    ///  开始选择章节（缩小并隐藏开始面板）
    /// </summary>
    void StartSelectChapter() {
        // The panel shrinks to a tenth in 0.2 s with an InBack ease. On completion it is hidden
        // and its scale is put back to 1, so reactivating it shows it at full size rather than
        // shrunk.
        Tweener scaleSmall = transform.DOScale(new Vector3(0.1f, 0.1f, 1f), 0.2f);
        scaleSmall.SetEase(Ease.InBack);
        scaleSmall.OnComplete(() =>
        {
            transform.gameObject.SetActive(false);
            transform.localScale = new Vector3(1f, 1f, 1f);
        });
    }
}
