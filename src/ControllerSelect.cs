/*
 * Turns nine child buttons into a level picker. Start looks each one up by its child name, Button1
 * through Button9, and hooks a click handler to it. Only the first handler changes scenes, loading
 * SceneMonologue; the other eight write a debug log line and leave the screen as it is.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ControllerSelect : MonoBehaviour
{
    Button button1;//选中图关卡1的按钮
    Button button2;//选中图关卡2的按钮
    Button button3;//选中图关卡3的按钮
    Button button4;//选中图关卡4的按钮
    Button button5;//选中图关卡5的按钮
    Button button6;//选中图关卡6的按钮
    Button button7;//选中图关卡7的按钮
    Button button8;//选中图关卡8的按钮
    Button button9;//选中图关卡9的按钮

    /// <summary>
    /// Each lookup uses the exact child name. FindChild returns null when no direct child has that
    /// name, so a renamed or missing button makes the chained GetComponent call throw, and the
    /// buttons after it are never wired.
    /// </summary>
    void Start()
    {
        button1 = transform.FindChild("Button1").GetComponent<Button>();
        button1.onClick.AddListener(OnClickBtn1);
        button2 = transform.FindChild("Button2").GetComponent<Button>();
        button2.onClick.AddListener(OnClickBtn2);
        button3 = transform.FindChild("Button3").GetComponent<Button>();
        button3.onClick.AddListener(OnClickBtn3);
        button4 = transform.FindChild("Button4").GetComponent<Button>();
        button4.onClick.AddListener(OnClickBtn4);
        button5 = transform.FindChild("Button5").GetComponent<Button>();
        button5.onClick.AddListener(OnClickBtn5);
        button6 = transform.FindChild("Button6").GetComponent<Button>();
        button6.onClick.AddListener(OnClickBtn6);
        button7 = transform.FindChild("Button7").GetComponent<Button>();
        button7.onClick.AddListener(OnClickBtn7);
        button8 = transform.FindChild("Button8").GetComponent<Button>();
        button8.onClick.AddListener(OnClickBtn8);
        button9 = transform.FindChild("Button9").GetComponent<Button>();
        button9.onClick.AddListener(OnClickBtn9);
    }


    void OnClickBtn1()
    {
        // Loading by name needs SceneMonologue in the build's scene list; a single-mode load
        // replaces the current scene, so this panel goes with it.
        SceneManager.LoadScene("SceneMonologue");//自白场景
    }

    void OnClickBtn2()
    {
        Debug.Log("1");
    }

    void OnClickBtn3()
    {
        Debug.Log("1");
    }

    void OnClickBtn4()
    {
        Debug.Log("1");
    }

    void OnClickBtn5()
    {
        Debug.Log("1");
    }

    void OnClickBtn6()
    {
        Debug.Log("1");
    }

    void OnClickBtn7()
    {
        Debug.Log("1");
    }

    void OnClickBtn8()
    {
        Debug.Log("1");
    }

    void OnClickBtn9()
    {
        Debug.Log("1");
    }

}
