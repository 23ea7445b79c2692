/*
 * Drives a nine-chapter selection panel. It loads saved star counts from PlayerPrefs, reads one
 * JSON monologue resource per chapter into string lists and wires the chapter, album, tip and exit
 * buttons. It then shows each chapter's stars, hides lock overlays and writes the button titles
 * from the start controller's level list. Choosing an unlocked chapter records selectedChapter and
 * notifies the match and grade components. It then shrinks the panel away and, when that tween
 * ends, hands the chapter's first monologue line to the typewriter. SetStarState keeps the larger
 * of each saved and New count, saves it, and unlocks the following chapter once a chapter has one
 * to three stars; chapter nine instead needs three stars on each of chapters one to eight.
 */
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every reference is found by hierarchy path, either under this panel or under transform.parent.
/// FindChild returns null for a path that does not exist, and the GetComponent or gameObject call
/// chained onto it then throws. Renaming or moving any of these children therefore breaks Start.
/// </summary>
public class ManagerMonologue : MonoBehaviour
{
    /** 记录当前选择的关卡 */
    [HideInInspector]
    public int selectedChapter;

    /// <summary>
    /// One button per chapter, at Panel/Button1 to Panel/Button9. Handlers two to nine first check
    /// that button's reverse child and ignore the click while it is active; the handler for button
    /// one has no such check.
    /// </summary>
    private Button button1;
    private Button button2;
    private Button button3;
    private Button button4;
    private Button button5;
    private Button button6;
    private Button button7;
    private Button button8;
    private Button button9;

    /// <summary>
    /// buttonTip is shown only by OnClickButton9 while chapter nine is locked, and it hides itself
    /// when pressed. buttonExit opens the quit dialog on ControllerQuit.
    /// </summary>
    private Button buttonTip;
    private Button buttonExit;

    /// <summary>
    /// This is the child named Photo under this panel. It is a different object from the Photo
    /// field, which is the parent's child of that name and is the object OnClickButtonAlbum
    /// activates.
    /// </summary>
    private Button buttonAlbum;

    /// <summary>
    /// Found at the same path as typewriterEffect, so both live on one object. Each click handler
    /// writes the monologue line here before copying it into the typewriter.
    /// </summary>
    private Text monologueText;

    private Transform Photo;

    /// <summary>
    /// Receives the chosen chapter's line and a cleared isFinish flag inside each handler's tween
    /// callback, after the panel has been hidden.
    /// </summary>
    private TypewriterEffect typewriterEffect;

    /// <summary>
    /// Three star icons per chapter, under Panel/ButtonN/star. SetStarState activates the first n
    /// of them for a count n from 1 to 3 and deactivates all three for any other value.
    /// </summary>
    private GameObject GoChapter1Star1;
    private GameObject GoChapter1Star2;
    private GameObject GoChapter1Star3;
    private GameObject GoChapter2Star1;
    private GameObject GoChapter2Star2;
    private GameObject GoChapter2Star3;
    private GameObject GoChapter3Star1;
    private GameObject GoChapter3Star2;
    private GameObject GoChapter3Star3;
    private GameObject GoChapter4Star1;
    private GameObject GoChapter4Star2;
    private GameObject GoChapter4Star3;
    private GameObject GoChapter5Star1;
    private GameObject GoChapter5Star2;
    private GameObject GoChapter5Star3;
    private GameObject GoChapter6Star1;
    private GameObject GoChapter6Star2;
    private GameObject GoChapter6Star3;
    private GameObject GoChapter7Star1;
    private GameObject GoChapter7Star2;
    private GameObject GoChapter7Star3;
    private GameObject GoChapter8Star1;
    private GameObject GoChapter8Star2;
    private GameObject GoChapter8Star3;
    private GameObject GoChapter9Star1;
    private GameObject GoChapter9Star2;
    private GameObject GoChapter9Star3;

    /// <summary>
    /// chapterNStarCount is the persisted best for chapter N: ReadData loads it and SetStarState
    /// raises it. chapterNStarCountNew is public and is merged in by SetStarState with Mathf.Max,
    /// so a lower new value never lowers the stored best.
    /// </summary>
    private int chapter1StarCount;
    [HideInInspector]
    public int chapter1StarCountNew;
    private int chapter2StarCount;
    [HideInInspector]
    public int chapter2StarCountNew;
    private int chapter3StarCount;
    [HideInInspector]
    public int chapter3StarCountNew;
    private int chapter4StarCount;
    [HideInInspector]
    public int chapter4StarCountNew;
    private int chapter5StarCount;
    [HideInInspector]
    public int chapter5StarCountNew;
    private int chapter6StarCount;
    [HideInInspector]
    public int chapter6StarCountNew;
    private int chapter7StarCount;
    [HideInInspector]
    public int chapter7StarCountNew;
    private int chapter8StarCount;
    [HideInInspector]
    public int chapter8StarCountNew;
    private int chapter9StarCount;
    [HideInInspector]
    public int chapter9StarCountNew;

    /// <summary>
    /// Taken from the sibling Ui003. Its SetTitle receives the chapter number chosen by a click,
    /// before the panel animation starts.
    /// </summary>
    private ManagerMatch managerMatch;

    /// <summary>
    /// Taken from the sibling Ui004. Each chapter click calls HideButton and then SetMap on it
    /// straight away, not in the tween callback.
    /// </summary>
    private ControllerGrade controllerGrade;

    /// <summary>
    /// Taken from the parent object itself rather than from one of its children.
    /// </summary>
    private ControllerQuit controllerQuit;

    /// <summary>
    /// Taken from the sibling Begin. Its levelList supplies the nine button titles, so SetTitle
    /// reads indices 0 to 8 and throws if the list has fewer than nine entries.
    /// </summary>
    private ControllerStart controllerStart;

    /// <summary>
    /// Title label of each chapter button, found at Panel/ButtonN/Picture/Text and filled by
    /// SetTitle.
    /// </summary>
    private Text titleTxt1;
    private Text titleTxt2;
    private Text titleTxt3;
    private Text titleTxt4;
    private Text titleTxt5;
    private Text titleTxt6;
    private Text titleTxt7;
    private Text titleTxt8;
    private Text titleTxt9;

    /// <summary>
    /// listNN holds every Content string of resource MonologueNN, in file order. The handlers here
    /// read only index 0, so each resource needs at least one element; otherwise the tween callback
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    [HideInInspector]
    public System.Collections.Generic.List<string> list01 = new System.Collections.Generic.List<string>();
    [HideInInspector]
    public System.Collections.Generic.List<string> list02 = new System.Collections.Generic.List<string>();
    [HideInInspector]
    public System.Collections.Generic.List<string> list03 = new System.Collections.Generic.List<string>();
    [HideInInspector]
    public System.Collections.Generic.List<string> list04 = new System.Collections.Generic.List<string>();
    [HideInInspector]
    public System.Collections.Generic.List<string> list05 = new System.Collections.Generic.List<string>();
    [HideInInspector]
    public System.Collections.Generic.List<string> list06 = new System.Collections.Generic.List<string>();
    [HideInInspector]
    public System.Collections.Generic.List<string> list07 = new System.Collections.Generic.List<string>();
    [HideInInspector]
    public System.Collections.Generic.List<string> list08 = new System.Collections.Generic.List<string>();
    [HideInInspector]
    public System.Collections.Generic.List<string> list09 = new System.Collections.Generic.List<string>();

    /// <summary>
    /// Runs once, when the component is first enabled, so the lists and button listeners are filled
    /// only once. Order matters here. ReadData must run before SetStarState, the star objects must
    /// be found before SetStarState, and controllerStart must be found before SetTitle.
    /// </summary>
    void Start()
    {
        // Loads the saved counts first. Without this step, SetStarState would merge the New fields
        // against zero for every chapter and write that result back over the stored progress.
        ReadData();

        // These sibling lookups go through transform.parent, so this panel must be a direct child
        // of the object that holds Ui003, Ui004, Photo, LayerMonolog and Begin.
        managerMatch = transform.parent.FindChild("Ui003").GetComponent<ManagerMatch>();
        controllerGrade = transform.parent.FindChild("Ui004").GetComponent<ControllerGrade>();

        Photo = transform.parent.FindChild("Photo").GetComponent<Transform>();
        // Uses the same path as monologueText further down, so the typewriter and the Text it
        // writes to are one object.
        typewriterEffect = transform.parent.FindChild("LayerMonolog/Image/Text").GetComponent<TypewriterEffect>();

        #region TXT数据获取

        JsonData jsonData;

        // Resources.Load finds the asset by name. A text asset's ToString returns its content,
        // which LitJson then parses. If the resource is missing, Load returns null and the
        // ToString call throws.
        jsonData = JsonMapper.ToObject(Resources.Load("Monologue01").ToString());
        JsonData jsonData02;
        jsonData02 = JsonMapper.ToObject(Resources.Load("Monologue02").ToString());
        JsonData jsonData03;
        jsonData03 = JsonMapper.ToObject(Resources.Load("Monologue03").ToString());
        JsonData jsonData04;
        jsonData04 = JsonMapper.ToObject(Resources.Load("Monologue04").ToString());
        JsonData jsonData05;
        jsonData05 = JsonMapper.ToObject(Resources.Load("Monologue05").ToString());
        JsonData jsonData06;
        jsonData06 = JsonMapper.ToObject(Resources.Load("Monologue06").ToString());
        JsonData jsonData07;
        jsonData07 = JsonMapper.ToObject(Resources.Load("Monologue07").ToString());
        JsonData jsonData08;
        jsonData08 = JsonMapper.ToObject(Resources.Load("Monologue08").ToString());
        JsonData jsonData09;
        jsonData09 = JsonMapper.ToObject(Resources.Load("Monologue09").ToString());

        // Enumerating the parsed JSON yields its elements in order, and each element must carry a
        // Content entry. For example, an array of three objects gives list01 three strings, with
        // list01[0] taken from the first object.
        foreach (JsonData temp in jsonData)
        {
            list01.Add(temp["Content"].ToString());
        }
        foreach (JsonData temp in jsonData02)
        {
            list02.Add(temp["Content"].ToString());
        }
        foreach (JsonData temp in jsonData03)
        {
            list03.Add(temp["Content"].ToString());
        }
        foreach (JsonData temp in jsonData04)
        {
            list04.Add(temp["Content"].ToString());
        }
        foreach (JsonData temp in jsonData05)
        {
            list05.Add(temp["Content"].ToString());
        }
        foreach (JsonData temp in jsonData06)
        {
            list06.Add(temp["Content"].ToString());
        }
        foreach (JsonData temp in jsonData07)
        {
            list07.Add(temp["Content"].ToString());
        }
        foreach (JsonData temp in jsonData08)
        {
            list08.Add(temp["Content"].ToString());
        }
        foreach (JsonData temp in jsonData09)
        {
            list09.Add(temp["Content"].ToString());
        }

        #endregion
        //独白文本
        monologueText = transform.parent.Find("LayerMonolog/Image/Text").GetComponent<Text>();

        //选择关卡
        button1 = transform.FindChild("Panel/Button1").GetComponent<Button>();
        // The anonymous delegates forward to the per-chapter handlers. They are added in Start,
        // which runs once, so toggling the panel active does not stack duplicate listeners.
        button1.onClick.AddListener(delegate
        {
            OnClickButton1();
        });

        button2 = transform.FindChild("Panel/Button2").GetComponent<Button>();
        button2.onClick.AddListener(delegate
        {
            OnClickButton2();
        });

        button3 = transform.FindChild("Panel/Button3").GetComponent<Button>();
        button3.onClick.AddListener(delegate
        {
            OnClickButton3();
        });

        button4 = transform.FindChild("Panel/Button4").GetComponent<Button>();
        button4.onClick.AddListener(delegate
        {
            OnClickButton4();
        });

        button5 = transform.FindChild("Panel/Button5").GetComponent<Button>();
        button5.onClick.AddListener(delegate
        {
            OnClickButton5();
        });

        button6 = transform.FindChild("Panel/Button6").GetComponent<Button>();
        button6.onClick.AddListener(delegate
        {
            OnClickButton6();
        });

        button7 = transform.FindChild("Panel/Button7").GetComponent<Button>();
        button7.onClick.AddListener(delegate
        {
            OnClickButton7();
        });

        button8 = transform.FindChild("Panel/Button8").GetComponent<Button>();
        button8.onClick.AddListener(delegate
        {
            OnClickButton8();
        });

        button9 = transform.FindChild("Panel/Button9").GetComponent<Button>();
        button9.onClick.AddListener(delegate
        {
            OnClickButton9();
        });

        //打开相册
        buttonAlbum = transform.FindChild("Photo").GetComponent<Button>();
        // Routes to the public OnClickButtonAlbum, which swaps this panel for the parent's Photo
        // object.
        buttonAlbum.onClick.AddListener(delegate
        {
            OnClickButtonAlbum();
        });

        //独白Tip
        buttonTip = transform.FindChild("Button").GetComponent<Button>();
        // Pressing the tip shrinks it to 0.1 over 0.2 seconds with a back-in ease, then
        // deactivates it. It also resets its scale to 1, so the next appearance starts from a
        // known state before OnClickButton9 sets 0.1 again.
        buttonTip.onClick.AddListener(delegate
        {
            buttonTip.gameObject.transform.DOScale(new Vector3(0.1f, 0.1f, 1), 0.2f).SetEase(Ease.InBack).OnComplete(delegate
            {
                buttonTip.gameObject.SetActive(false);
                buttonTip.gameObject.transform.localScale = new Vector3(1, 1, 1);
            });
        });
        //返回
        controllerQuit = transform.parent.GetComponent<ControllerQuit>();

        // The exit button only asks ControllerQuit for its quit dialog and changes nothing on this
        // panel.
        buttonExit = transform.FindChild("Exit").GetComponent<Button>();
        buttonExit.onClick.AddListener(delegate
        {
            controllerQuit.PopupDialogQuit();
        });

        //GameObject结构
        GoChapter1Star1 = transform.FindChild("Panel/Button1/star/star1").gameObject;
        // These lookups must finish before SetStarState runs, because it is the first code to
        // touch these objects. If it ran earlier, every SetActive call would hit a null field.
        GoChapter1Star2 = transform.FindChild("Panel/Button1/star/star2").gameObject;
        GoChapter1Star3 = transform.FindChild("Panel/Button1/star/star3").gameObject;
        GoChapter2Star1 = transform.FindChild("Panel/Button2/star/star1").gameObject;
        GoChapter2Star2 = transform.FindChild("Panel/Button2/star/star2").gameObject;
        GoChapter2Star3 = transform.FindChild("Panel/Button2/star/star3").gameObject;
        GoChapter3Star1 = transform.FindChild("Panel/Button3/star/star1").gameObject;
        GoChapter3Star2 = transform.FindChild("Panel/Button3/star/star2").gameObject;
        GoChapter3Star3 = transform.FindChild("Panel/Button3/star/star3").gameObject;
        GoChapter4Star1 = transform.FindChild("Panel/Button4/star/star1").gameObject;
        GoChapter4Star2 = transform.FindChild("Panel/Button4/star/star2").gameObject;
        GoChapter4Star3 = transform.FindChild("Panel/Button4/star/star3").gameObject;
        GoChapter5Star1 = transform.FindChild("Panel/Button5/star/star1").gameObject;
        GoChapter5Star2 = transform.FindChild("Panel/Button5/star/star2").gameObject;
        GoChapter5Star3 = transform.FindChild("Panel/Button5/star/star3").gameObject;
        GoChapter6Star1 = transform.FindChild("Panel/Button6/star/star1").gameObject;
        GoChapter6Star2 = transform.FindChild("Panel/Button6/star/star2").gameObject;
        GoChapter6Star3 = transform.FindChild("Panel/Button6/star/star3").gameObject;
        GoChapter7Star1 = transform.FindChild("Panel/Button7/star/star1").gameObject;
        GoChapter7Star2 = transform.FindChild("Panel/Button7/star/star2").gameObject;
        GoChapter7Star3 = transform.FindChild("Panel/Button7/star/star3").gameObject;
        GoChapter8Star1 = transform.FindChild("Panel/Button8/star/star1").gameObject;
        GoChapter8Star2 = transform.FindChild("Panel/Button8/star/star2").gameObject;
        GoChapter8Star3 = transform.FindChild("Panel/Button8/star/star3").gameObject;
        GoChapter9Star1 = transform.FindChild("Panel/Button9/star/star1").gameObject;
        GoChapter9Star2 = transform.FindChild("Panel/Button9/star/star2").gameObject;
        GoChapter9Star3 = transform.FindChild("Panel/Button9/star/star3").gameObject;

        //星星状态效果数据
        SetStarState();

        // Begin is found only after SetStarState and is used only by the SetTitle call that
        // follows.
        controllerStart = transform.parent.FindChild("Begin").GetComponent<ControllerStart>();

        titleTxt1 = transform.FindChild("Panel/Button1/Picture/Text").GetComponent<Text>();
        titleTxt2 = transform.FindChild("Panel/Button2/Picture/Text").GetComponent<Text>();
        titleTxt3 = transform.FindChild("Panel/Button3/Picture/Text").GetComponent<Text>();
        titleTxt4 = transform.FindChild("Panel/Button4/Picture/Text").GetComponent<Text>();
        titleTxt5 = transform.FindChild("Panel/Button5/Picture/Text").GetComponent<Text>();
        titleTxt6 = transform.FindChild("Panel/Button6/Picture/Text").GetComponent<Text>();
        titleTxt7 = transform.FindChild("Panel/Button7/Picture/Text").GetComponent<Text>();
        titleTxt8 = transform.FindChild("Panel/Button8/Picture/Text").GetComponent<Text>();
        titleTxt9 = transform.FindChild("Panel/Button9/Picture/Text").GetComponent<Text>();
        
        //按钮标语
        SetTitle();
    }

    /// <summary>
    /// Copies the name of levelList entries 0 to 8 to the labels of buttons 1 to 9, in that order.
    /// For example, levelList[2].name becomes the label of Button3.
    /// </summary>
    private void SetTitle()
    {
        titleTxt1.text = controllerStart.levelList[0].name;
        titleTxt2.text = controllerStart.levelList[1].name;
        titleTxt3.text = controllerStart.levelList[2].name;
        titleTxt4.text = controllerStart.levelList[3].name;
        titleTxt5.text = controllerStart.levelList[4].name;
        titleTxt6.text = controllerStart.levelList[5].name;
        titleTxt7.text = controllerStart.levelList[6].name;
        titleTxt8.text = controllerStart.levelList[7].name;
        titleTxt9.text = controllerStart.levelList[8].name;
    }

    /// <summary>
    /// For each chapter, loads the stored count if the key exists. Otherwise it writes 0 under that
    /// key and leaves the field at its default 0, so the field and the stored value match on both
    /// paths. Nothing is flushed here; the PlayerPrefs.Save calls in SetStarState write these
    /// values to disk.
    /// </summary>
    private void ReadData()
    {
        //第一章
        if (PlayerPrefs.HasKey("chapter1StarCount"))
        {
            // A stored value outside 1 to 3 is loaded unchanged. SetStarState then shows no stars
            // for it and leaves the next chapter locked.
            chapter1StarCount = PlayerPrefs.GetInt("chapter1StarCount");
        }
        else
        {
            PlayerPrefs.SetInt("chapter1StarCount", 0);
        }
        //第二章
        if (PlayerPrefs.HasKey("chapter2StarCount"))
        {
            chapter2StarCount = PlayerPrefs.GetInt("chapter2StarCount");
        }
        else
        {
            PlayerPrefs.SetInt("chapter2StarCount", 0);
        }
        //第三章
        if (PlayerPrefs.HasKey("chapter3StarCount"))
        {
            chapter3StarCount = PlayerPrefs.GetInt("chapter3StarCount");
        }
        else
        {
            PlayerPrefs.SetInt("chapter3StarCount", 0);
        }
        //第四章
        if (PlayerPrefs.HasKey("chapter4StarCount"))
        {
            chapter4StarCount = PlayerPrefs.GetInt("chapter4StarCount");
        }
        else
        {
            PlayerPrefs.SetInt("chapter4StarCount", 0);
        }
        //第五章
        if (PlayerPrefs.HasKey("chapter5StarCount"))
        {
            chapter5StarCount = PlayerPrefs.GetInt("chapter5StarCount");
        }
        else
        {
            PlayerPrefs.SetInt("chapter5StarCount", 0);
        }
        //第六章
        if (PlayerPrefs.HasKey("chapter6StarCount"))
        {
            chapter6StarCount = PlayerPrefs.GetInt("chapter6StarCount");
        }
        else
        {
            PlayerPrefs.SetInt("chapter6StarCount", 0);
        }
        //第七章
        if (PlayerPrefs.HasKey("chapter7StarCount"))
        {
            chapter7StarCount = PlayerPrefs.GetInt("chapter7StarCount");
        }
        else
        {
            PlayerPrefs.SetInt("chapter7StarCount", 0);
        }
        //第八章
        if (PlayerPrefs.HasKey("chapter8StarCount"))
        {
            chapter8StarCount = PlayerPrefs.GetInt("chapter8StarCount");
        }
        else
        {
            PlayerPrefs.SetInt("chapter8StarCount", 0);
        }
        //第九章
        if (PlayerPrefs.HasKey("chapter9StarCount"))
        {
            chapter9StarCount = PlayerPrefs.GetInt("chapter9StarCount");
        }
        else
        {
            PlayerPrefs.SetInt("chapter9StarCount", 0);
        }
    }

    /// <summary>
    /// Chapter one has no lock check, so it always opens. selectedChapter is set before it is
    /// passed to ManagerMatch.SetTitle. The grade controller is updated straight away, while the
    /// panel only closes when its tween completes.
    /// </summary>
    private void OnClickButton1()
    {
        selectedChapter = 1;
        managerMatch.SetTitle(selectedChapter);

        controllerGrade.HideButton();
        controllerGrade.SetMap();

        // Takes the Image on this panel. Its RectTransform is the panel's own transform, so the
        // tween scales the whole panel, including every chapter button.
        Image mapImg = gameObject.transform.GetComponent<Image>();

        // Shrinks the panel to 0.1 over 0.25 seconds with a back-in ease. SetUpdate(true) runs the
        // tween on unscaled time, so it still completes while Time.timeScale is 0. Everything that
        // needs the panel gone waits in OnComplete.
        mapImg.rectTransform.DOScale(new Vector3(0.1f, 0.1f, 1), 0.25f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(delegate
        {
            //隐藏游戏按钮模块，隐藏地图模块，生成地图
            gameObject.SetActive(false);
            // Scale is restored after the panel is deactivated, so it reappears at full size the
            // next time it is enabled, rather than at 0.1.
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            //设置地图独白标语
            monologueText.text = list01[0];

            // monologueText.text was set just before this, so textValue receives the chapter's
            // first line. The typewriter is also pointed at that same Text, and isFinish is
            // cleared after the other fields are set.
            typewriterEffect.isActive = true;
            typewriterEffect.textValue = monologueText.text;
            typewriterEffect.text = monologueText;
            typewriterEffect.isFinish = false;
        });
    }

    /// <summary>
    /// Same flow as chapter one, behind a lock: while Panel/Button2/reverse is active the click
    /// does nothing. SetStarState deactivates that overlay once chapter one has one to three stars.
    /// </summary>
    private void OnClickButton2()
    {
        // The overlay is looked up by path on every click rather than cached. A missing reverse
        // child therefore throws here rather than at Start.
        if (transform.FindChild("Panel/Button2/reverse").gameObject.activeSelf)
        {
            return;
        }
        selectedChapter = 2;
        managerMatch.SetTitle(selectedChapter);

        controllerGrade.HideButton();
        controllerGrade.SetMap();

        Image mapImg = gameObject.transform.GetComponent<Image>();

        mapImg.rectTransform.DOScale(new Vector3(0.1f, 0.1f, 1), 0.25f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(delegate
        {
            //隐藏游戏按钮模块，隐藏地图模块，生成地图
            gameObject.SetActive(false);
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            //设置地图独白标语
            monologueText.text = list02[0];
            
            typewriterEffect.isActive = true;
            typewriterEffect.textValue = monologueText.text;
            typewriterEffect.text = monologueText;
            typewriterEffect.isFinish = false;
        });
    }

    /// <summary>
    /// Unlocked once chapter two has one to three stars; it shows the first line of Monologue03.
    /// </summary>
    private void OnClickButton3()
    {
        if (transform.FindChild("Panel/Button3/reverse").gameObject.activeSelf)
        {
            return;
        }
        selectedChapter = 3;
        managerMatch.SetTitle(selectedChapter);

        controllerGrade.HideButton();
        controllerGrade.SetMap();

        Image mapImg = gameObject.transform.GetComponent<Image>();

        mapImg.rectTransform.DOScale(new Vector3(0.1f, 0.1f, 1), 0.25f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(delegate
        {
            //隐藏游戏按钮模块，隐藏地图模块，生成地图
            gameObject.SetActive(false);
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            //设置地图独白标语
            monologueText.text = list03[0];
            
            typewriterEffect.isActive = true;
            typewriterEffect.textValue = monologueText.text;
            typewriterEffect.text = monologueText;
            typewriterEffect.isFinish = false;
        });
    }

    /// <summary>
    /// Unlocked once chapter three has one to three stars; it shows the first line of Monologue04.
    /// </summary>
    private void OnClickButton4()
    {
        if (transform.FindChild("Panel/Button4/reverse").gameObject.activeSelf)
        {
            return;
        }
        selectedChapter = 4;
        managerMatch.SetTitle(selectedChapter);

        controllerGrade.HideButton();
        controllerGrade.SetMap();

        Image mapImg = gameObject.transform.GetComponent<Image>();

        mapImg.rectTransform.DOScale(new Vector3(0.1f, 0.1f, 1), 0.25f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(delegate
        {
            //隐藏游戏按钮模块，隐藏地图模块，生成地图
            gameObject.SetActive(false);
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            //设置地图独白标语
            monologueText.text = list04[0];
            
            typewriterEffect.isActive = true;
            typewriterEffect.textValue = monologueText.text;
            typewriterEffect.text = monologueText;
            typewriterEffect.isFinish = false;
        });
    }

    /// <summary>
    /// Unlocked once chapter four has one to three stars; it shows the first line of Monologue05.
    /// </summary>
    private void OnClickButton5()
    {
        if (transform.FindChild("Panel/Button5/reverse").gameObject.activeSelf)
        {
            return;
        }
        selectedChapter = 5;
        managerMatch.SetTitle(selectedChapter);

        controllerGrade.HideButton();
        controllerGrade.SetMap();

        Image mapImg = gameObject.transform.GetComponent<Image>();

        mapImg.rectTransform.DOScale(new Vector3(0.1f, 0.1f, 1), 0.25f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(delegate
        {
            //隐藏游戏按钮模块，隐藏地图模块，生成地图
            gameObject.SetActive(false);
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            //设置地图独白标语
            monologueText.text = list05[0];
            
            typewriterEffect.isActive = true;
            typewriterEffect.textValue = monologueText.text;
            typewriterEffect.text = monologueText;
            typewriterEffect.isFinish = false;
        });
    }

    /// <summary>
    /// Unlocked once chapter five has one to three stars; it shows the first line of Monologue06.
    /// </summary>
    private void OnClickButton6()
    {
        if (transform.FindChild("Panel/Button6/reverse").gameObject.activeSelf)
        {
            return;
        }
        selectedChapter = 6;
        managerMatch.SetTitle(selectedChapter);

        controllerGrade.HideButton();
        controllerGrade.SetMap();

        Image mapImg = gameObject.transform.GetComponent<Image>();

        mapImg.rectTransform.DOScale(new Vector3(0.1f, 0.1f, 1), 0.25f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(delegate
        {
            //隐藏游戏按钮模块，隐藏地图模块，生成地图
            gameObject.SetActive(false);
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            //设置地图独白标语
            monologueText.text = list06[0];
           
            typewriterEffect.isActive = true;
            typewriterEffect.textValue = monologueText.text;
            typewriterEffect.text = monologueText;
            typewriterEffect.isFinish = false;
        });
    }

    /// <summary>
    /// Unlocked once chapter six has one to three stars; it shows the first line of Monologue07.
    /// </summary>
    private void OnClickButton7()
    {
        if (transform.FindChild("Panel/Button7/reverse").gameObject.activeSelf)
        {
            return;
        }
        selectedChapter = 7;
        managerMatch.SetTitle(selectedChapter);

        controllerGrade.HideButton();
        controllerGrade.SetMap();

        Image mapImg = gameObject.transform.GetComponent<Image>();

        mapImg.rectTransform.DOScale(new Vector3(0.1f, 0.1f, 1), 0.25f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(delegate
        {
            //隐藏游戏按钮模块，隐藏地图模块，生成地图
            gameObject.SetActive(false);
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            //设置地图独白标语
            monologueText.text = list07[0];
            
            typewriterEffect.isActive = true;
            typewriterEffect.textValue = monologueText.text;
            typewriterEffect.text = monologueText;
            typewriterEffect.isFinish = false;
        });
    }

    /// <summary>
    /// Unlocked once chapter seven has one to three stars; it shows the first line of Monologue08.
    /// </summary>
    private void OnClickButton8()
    {
        if (transform.FindChild("Panel/Button8/reverse").gameObject.activeSelf)
        {
            return;
        }
        selectedChapter = 8;
        managerMatch.SetTitle(selectedChapter);

        controllerGrade.HideButton();
        controllerGrade.SetMap();

        Image mapImg = gameObject.transform.GetComponent<Image>();

        mapImg.rectTransform.DOScale(new Vector3(0.1f, 0.1f, 1), 0.25f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(delegate
        {
            //隐藏游戏按钮模块，隐藏地图模块，生成地图
            gameObject.SetActive(false);
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            //设置地图独白标语
            monologueText.text = list08[0];
            
            typewriterEffect.isActive = true;
            typewriterEffect.textValue = monologueText.text;
            typewriterEffect.text = monologueText;
            typewriterEffect.isFinish = false;
        });
    }

    /// <summary>
    /// Chapter nine's overlay is hidden only when chapters one to eight each hold three stars.
    /// Unlike the other locked handlers, a click while locked pops up the tip instead of returning
    /// silently.
    /// </summary>
    private void OnClickButton9()
    {
        if (transform.FindChild("Panel/Button9/reverse").gameObject.activeSelf)
        {
            // The tip is set to 0.1 before it is activated, so its first visible frame is small.
            // It then grows to 1 over 0.15 seconds with a back-out overshoot. This tween has no
            // SetUpdate call, so it follows Time.timeScale.
            buttonTip.gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 1);
            buttonTip.gameObject.SetActive(true);
            buttonTip.gameObject.transform.DOScale(new Vector3(1, 1, 1), 0.15f).SetEase(Ease.OutBack);
            return;
        }
        selectedChapter = 9;
        // Reached only with the overlay inactive. From here on, the flow matches the other
        // chapters, using list09.
        managerMatch.SetTitle(selectedChapter);

        controllerGrade.HideButton();
        controllerGrade.SetMap();

        Image mapImg = gameObject.transform.GetComponent<Image>();

        mapImg.rectTransform.DOScale(new Vector3(0.1f, 0.1f, 1), 0.25f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(delegate
        {
            //隐藏游戏按钮模块，隐藏地图模块，生成地图
            gameObject.SetActive(false);
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            //设置地图独白标语
            monologueText.text = list09[0];
            
            typewriterEffect.isActive = true;
            typewriterEffect.textValue = monologueText.text;
            typewriterEffect.text = monologueText;
            typewriterEffect.isFinish = false;
        });
    }

    /** 相册 */
    public void OnClickButtonAlbum()
    {
        // The parent's Photo object is activated before this panel is deactivated. Deactivating
        // this panel does not stop it from finishing the method.
        Photo.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    /** 星星状态保存 */
    public void SetStarState()
    {
        //第一关
        chapter1StarCount = Mathf.Max(chapter1StarCount, chapter1StarCountNew);
        // chapter1StarCount now holds the larger of the saved and New values. For example, saved 1
        // with New 3 gives 3, while saved 3 with New 1 stays 3. The result is written to
        // PlayerPrefs straight away.
        PlayerPrefs.SetInt("chapter1StarCount", chapter1StarCount);
        // Flushes to disk after each chapter, so one call performs nine saves. Progress from
        // chapters already processed is kept even if a later step throws.
        PlayerPrefs.Save();
        // Case n activates stars 1 to n, and each of the three cases hides Button2's overlay.
        // Nothing here ever reactivates an overlay, so once a chapter is unlocked it stays
        // unlocked for the life of this panel.
        switch (chapter1StarCount)
        {
            case 1:
                GoChapter1Star1.SetActive(true);
                GoChapter1Star2.SetActive(false);
                GoChapter1Star3.SetActive(false);

                transform.FindChild("Panel/Button2/reverse").gameObject.SetActive(false);

                break;
            case 2:
                GoChapter1Star1.SetActive(true);
                GoChapter1Star2.SetActive(true);
                GoChapter1Star3.SetActive(false);

                transform.FindChild("Panel/Button2/reverse").gameObject.SetActive(false);

                break;
            case 3:
                GoChapter1Star1.SetActive(true);
                GoChapter1Star2.SetActive(true);
                GoChapter1Star3.SetActive(true);

                transform.FindChild("Panel/Button2/reverse").gameObject.SetActive(false);

                break;
            // Covers 0 and any out-of-range value, such as 4 or -1. All three stars are hidden and
            // Button2's overlay is left as it was.
            default:
                GoChapter1Star1.SetActive(false);
                GoChapter1Star2.SetActive(false);
                GoChapter1Star3.SetActive(false);
                break;
        }
        //第二关
        chapter2StarCount = Mathf.Max(chapter2StarCount, chapter2StarCountNew);
        PlayerPrefs.SetInt("chapter2StarCount", chapter2StarCount);
        PlayerPrefs.Save();
        // Same pattern as chapter one; one to three stars here unlock Button3.
        switch (chapter2StarCount)
        {
            case 1:
                GoChapter2Star1.SetActive(true);
                GoChapter2Star2.SetActive(false);
                GoChapter2Star3.SetActive(false);

                transform.FindChild("Panel/Button3/reverse").gameObject.SetActive(false);
                break;
            case 2:
                GoChapter2Star1.SetActive(true);
                GoChapter2Star2.SetActive(true);
                GoChapter2Star3.SetActive(false);

                transform.FindChild("Panel/Button3/reverse").gameObject.SetActive(false);
                break;
            case 3:
                GoChapter2Star1.SetActive(true);
                GoChapter2Star2.SetActive(true);
                GoChapter2Star3.SetActive(true);

                transform.FindChild("Panel/Button3/reverse").gameObject.SetActive(false);
                break;
            default:
                GoChapter2Star1.SetActive(false);
                GoChapter2Star2.SetActive(false);
                GoChapter2Star3.SetActive(false);
                break;
        }
        //第三关
        chapter3StarCount = Mathf.Max(chapter3StarCount, chapter3StarCountNew);
        PlayerPrefs.SetInt("chapter3StarCount", chapter3StarCount);
        PlayerPrefs.Save();
        // One to three stars on chapter three unlock Button4.
        switch (chapter3StarCount)
        {
            case 1:
                GoChapter3Star1.SetActive(true);
                GoChapter3Star2.SetActive(false);
                GoChapter3Star3.SetActive(false);

                transform.FindChild("Panel/Button4/reverse").gameObject.SetActive(false);

                break;
            case 2:
                GoChapter3Star1.SetActive(true);
                GoChapter3Star2.SetActive(true);
                GoChapter3Star3.SetActive(false);

                transform.FindChild("Panel/Button4/reverse").gameObject.SetActive(false);

                break;
            case 3:
                GoChapter3Star1.SetActive(true);
                GoChapter3Star2.SetActive(true);
                GoChapter3Star3.SetActive(true);

                transform.FindChild("Panel/Button4/reverse").gameObject.SetActive(false);

                break;
            default:
                GoChapter3Star1.SetActive(false);
                GoChapter3Star2.SetActive(false);
                GoChapter3Star3.SetActive(false);
                break;
        }
        //第四关
        chapter4StarCount = Mathf.Max(chapter4StarCount, chapter4StarCountNew);
        PlayerPrefs.SetInt("chapter4StarCount", chapter4StarCount);
        PlayerPrefs.Save();
        // One to three stars on chapter four unlock Button5.
        switch (chapter4StarCount)
        {
            case 1:
                GoChapter4Star1.SetActive(true);
                GoChapter4Star2.SetActive(false);
                GoChapter4Star3.SetActive(false);

                transform.FindChild("Panel/Button5/reverse").gameObject.SetActive(false);

                break;
            case 2:
                GoChapter4Star1.SetActive(true);
                GoChapter4Star2.SetActive(true);
                GoChapter4Star3.SetActive(false);

                transform.FindChild("Panel/Button5/reverse").gameObject.SetActive(false);

                break;
            case 3:
                GoChapter4Star1.SetActive(true);
                GoChapter4Star2.SetActive(true);
                GoChapter4Star3.SetActive(true);

                transform.FindChild("Panel/Button5/reverse").gameObject.SetActive(false);

                break;
            default:
                GoChapter4Star1.SetActive(false);
                GoChapter4Star2.SetActive(false);
                GoChapter4Star3.SetActive(false);
                break;
        }
        //第五关
        chapter5StarCount = Mathf.Max(chapter5StarCount, chapter5StarCountNew);
        PlayerPrefs.SetInt("chapter5StarCount", chapter5StarCount);
        PlayerPrefs.Save();
        // One to three stars on chapter five unlock Button6.
        switch (chapter5StarCount)
        {
            case 1:
                GoChapter5Star1.SetActive(true);
                GoChapter5Star2.SetActive(false);
                GoChapter5Star3.SetActive(false);

                transform.FindChild("Panel/Button6/reverse").gameObject.SetActive(false);

                break;
            case 2:
                GoChapter5Star1.SetActive(true);
                GoChapter5Star2.SetActive(true);
                GoChapter5Star3.SetActive(false);

                transform.FindChild("Panel/Button6/reverse").gameObject.SetActive(false);

                break;
            case 3:
                GoChapter5Star1.SetActive(true);
                GoChapter5Star2.SetActive(true);
                GoChapter5Star3.SetActive(true);

                transform.FindChild("Panel/Button6/reverse").gameObject.SetActive(false);

                break;
            default:
                GoChapter5Star1.SetActive(false);
                GoChapter5Star2.SetActive(false);
                GoChapter5Star3.SetActive(false);
                break;
        }
        //第六关
        chapter6StarCount = Mathf.Max(chapter6StarCount, chapter6StarCountNew);
        PlayerPrefs.SetInt("chapter6StarCount", chapter6StarCount);
        PlayerPrefs.Save();
        // One to three stars on chapter six unlock Button7.
        switch (chapter6StarCount)
        {
            case 1:
                GoChapter6Star1.SetActive(true);
                GoChapter6Star2.SetActive(false);
                GoChapter6Star3.SetActive(false);

                transform.FindChild("Panel/Button7/reverse").gameObject.SetActive(false);

                break;
            case 2:
                GoChapter6Star1.SetActive(true);
                GoChapter6Star2.SetActive(true);
                GoChapter6Star3.SetActive(false);

                transform.FindChild("Panel/Button7/reverse").gameObject.SetActive(false);

                break;
            case 3:
                GoChapter6Star1.SetActive(true);
                GoChapter6Star2.SetActive(true);
                GoChapter6Star3.SetActive(true);

                transform.FindChild("Panel/Button7/reverse").gameObject.SetActive(false);

                break;
            default:
                GoChapter6Star1.SetActive(false);
                GoChapter6Star2.SetActive(false);
                GoChapter6Star3.SetActive(false);
                break;
        }
        //第七关
        chapter7StarCount = Mathf.Max(chapter7StarCount, chapter7StarCountNew);
        PlayerPrefs.SetInt("chapter7StarCount", chapter7StarCount);
        PlayerPrefs.Save();
        // One to three stars on chapter seven unlock Button8.
        switch (chapter7StarCount)
        {
            case 1:
                GoChapter7Star1.SetActive(true);
                GoChapter7Star2.SetActive(false);
                GoChapter7Star3.SetActive(false);

                transform.FindChild("Panel/Button8/reverse").gameObject.SetActive(false);

                break;
            case 2:
                GoChapter7Star1.SetActive(true);
                GoChapter7Star2.SetActive(true);
                GoChapter7Star3.SetActive(false);

                transform.FindChild("Panel/Button8/reverse").gameObject.SetActive(false);

                break;
            case 3:
                GoChapter7Star1.SetActive(true);
                GoChapter7Star2.SetActive(true);
                GoChapter7Star3.SetActive(true);

                transform.FindChild("Panel/Button8/reverse").gameObject.SetActive(false);

                break;
            default:
                GoChapter7Star1.SetActive(false);
                GoChapter7Star2.SetActive(false);
                GoChapter7Star3.SetActive(false);
                break;
        }
        //第八关
        chapter8StarCount = Mathf.Max(chapter8StarCount, chapter8StarCountNew);
        PlayerPrefs.SetInt("chapter8StarCount", chapter8StarCount);
        PlayerPrefs.Save();
        switch (chapter8StarCount)
        {
            case 1:
                GoChapter8Star1.SetActive(true);
                GoChapter8Star2.SetActive(false);
                GoChapter8Star3.SetActive(false);
                // The check sits in cases 1 to 3, but it requires chapter8StarCount == 3, so it
                // can pass only in case 3. Chapters one to seven were already merged above. For
                // example, chapters one to seven at 3 and chapter eight at 2 keep Button9 locked.
                // Chapter nine's count plays no part.
                if (chapter1StarCount == 3 && chapter2StarCount == 3 && chapter3StarCount == 3 && chapter4StarCount == 3 &&
                    chapter5StarCount == 3 && chapter6StarCount == 3 && chapter7StarCount == 3 && chapter8StarCount == 3)
                {
                    transform.FindChild("Panel/Button9/reverse").gameObject.SetActive(false);
                }
                break;
            case 2:
                GoChapter8Star1.SetActive(true);
                GoChapter8Star2.SetActive(true);
                GoChapter8Star3.SetActive(false);
                if (chapter1StarCount == 3 && chapter2StarCount == 3 && chapter3StarCount == 3 && chapter4StarCount == 3 &&
                    chapter5StarCount == 3 && chapter6StarCount == 3 && chapter7StarCount == 3 && chapter8StarCount == 3)
                {
                    transform.FindChild("Panel/Button9/reverse").gameObject.SetActive(false);
                }
                break;
            case 3:
                GoChapter8Star1.SetActive(true);
                GoChapter8Star2.SetActive(true);
                GoChapter8Star3.SetActive(true);
                if (chapter1StarCount == 3 && chapter2StarCount == 3 && chapter3StarCount == 3 && chapter4StarCount == 3 &&
                    chapter5StarCount == 3 && chapter6StarCount == 3 && chapter7StarCount == 3 && chapter8StarCount == 3)
                {
                    transform.FindChild("Panel/Button9/reverse").gameObject.SetActive(false);
                }
                break;
            // With zero or an out-of-range count on chapter eight, Button9's overlay is left as it
            // was, even if chapters one to seven all have three stars.
            default:
                GoChapter8Star1.SetActive(false);
                GoChapter8Star2.SetActive(false);
                GoChapter8Star3.SetActive(false);
                break;
        }
        //第九关
        chapter9StarCount = Mathf.Max(chapter9StarCount, chapter9StarCountNew);
        PlayerPrefs.SetInt("chapter9StarCount", chapter9StarCount);
        PlayerPrefs.Save();
        // The last chapter has no following button, so its cases only set its own stars. Its count
        // is still merged, saved and flushed like the others.
        switch (chapter9StarCount)
        {
            case 1:
                GoChapter9Star1.SetActive(true);
                GoChapter9Star2.SetActive(false);
                GoChapter9Star3.SetActive(false);
                break;
            case 2:
                GoChapter9Star1.SetActive(true);
                GoChapter9Star2.SetActive(true);
                GoChapter9Star3.SetActive(false);
                break;
            case 3:
                GoChapter9Star1.SetActive(true);
                GoChapter9Star2.SetActive(true);
                GoChapter9Star3.SetActive(true);
                break;
            // As for the other chapters, any count other than 1, 2 or 3 hides all three of chapter
            // nine's stars.
            default:
                GoChapter9Star1.SetActive(false);
                GoChapter9Star2.SetActive(false);
                GoChapter9Star3.SetActive(false);
                break;
        }
    }
}
