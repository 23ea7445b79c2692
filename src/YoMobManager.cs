/*
 * Shows rewarded ads and grants what they pay for. Awake stores the instance in the static
 * _instance and starts the ad SDK with a preload. Start finds the monologue manager, the start
 * panel controller, the tip layer's close button and text, and the outfit boxes under Ui003.
 * PlayAd shows an ad on iOS or Android, and on reward runs DisplayTipIcon or UnlockIcon, both
 * keyed on ManagerMonologue's selected chapter. Each fills the LayerTip popup with a text and a
 * sprite and pops it open, and CloseTipInterface shrinks it away.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Together;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Shirt;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Shoes;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Hat;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Coat;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Socks;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Bottoms;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Handheld;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Makeup;

public class YoMobManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance, so other code can reach it without a reference. A
    /// second instance in the scene would overwrite the slot.
    /// </summary>
    public static YoMobManager _instance;

    ManagerMonologue managerMonologue;//自白面板管理者
    ControllerStart controllerStart;//章节选择面板控制器

    Button closeBtn;//关闭按钮
    Text introTxt;//介绍文本

    //装束盒子
    [HideInInspector]
    public GameObject hairGo;
    [HideInInspector]
    GameObject coatGo;
    [HideInInspector]
    GameObject hatGo;
    [HideInInspector]
    public GameObject shirtGo;
    [HideInInspector]
    public GameObject shoesGo;
    [HideInInspector]
    public GameObject socksGo;
    [HideInInspector]
    public GameObject bottomsGo;
    [HideInInspector]
    public GameObject handheldGo;


    /// <summary>
    /// Scratch list that DisplayTipIcon fills from the chosen level and empties at its end.
    /// Anything left in it before a call would join that call's random draw.
    /// </summary>
    [HideInInspector]
    public List<string> starMatchList = new List<string>();//3星关卡目标匹配列表

    /// <summary>
    /// PlayAd asks CouldShowAd before showing, so if the preload is not ready yet, a request only
    /// logs a message.
    /// </summary>
    void Awake()
    {
        _instance = this;
        TGSDK.Initialize("YOUR_TGSDK_APP_ID");
        TGSDK.PreloadAd();
    }
    void Start()
    {

        // All lookups are paths relative to this object. FindChild returns null for a wrong path
        // and the chained call then throws, leaving the later fields unset.
        managerMonologue = transform.FindChild("Ui002").GetComponent<ManagerMonologue>();
        controllerStart = transform.FindChild("Begin").GetComponent<ControllerStart>();//章节选择面板控制器
        closeBtn = transform.FindChild("LayerTip/Image/Button").GetComponent<Button>();
        closeBtn.onClick.AddListener(CloseTipInterface);
        introTxt = transform.FindChild("LayerTip/Image/Text").GetComponent<Text>();
        //装束盒子
        hairGo = transform.FindChild("Ui003/Border/Tips/Hair").gameObject;
        // These boxes are what UnlockIcon passes to each category manager when it grants that
        // category's item.
        coatGo = transform.FindChild("Ui003/Border/Tips/Coat").gameObject;
        hatGo = transform.FindChild("Ui003/Border/Tips/Hat").gameObject;
        shirtGo = transform.FindChild("Ui003/Border/Tips/Shirt").gameObject;
        shoesGo = transform.FindChild("Ui003/Border/Tips/Shoes").gameObject;
        socksGo = transform.FindChild("Ui003/Border/Tips/Socks").gameObject;
        bottomsGo = transform.FindChild("Ui003/Border/Tips/Bottoms").gameObject;
        handheldGo = transform.FindChild("Ui003/Border/Tips/Handheld").gameObject;
    }

    /// <summary>
    /// 播放广告（1显示提示 2解锁）
    /// </summary>
    public void PlayAd(int kind) {
        // Only iPhone and Android players have a case. On any other platform, the editor included,
        // nothing is shown and no reward is granted.
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                if (TGSDK.CouldShowAd("YOUR_IOS_AD_SCENE_ID"))
                {
                    Debug.Log("播放广告");
                    TGSDK.ShowAd("YOUR_IOS_AD_SCENE_ID");
                    // The handler captures this call's kind: 1 runs DisplayTipIcon, 2 runs
                    // UnlockIcon, and any other value only logs. Each PlayAd call assigns a new
                    // handler with its own kind.
                    TGSDK.AdRewardSuccessCallback = (string ret) =>
                    {
                        Debug.Log("播放广告");
                        if (kind == 1)
                        {
                            DisplayTipIcon();
                        }
                        else if (kind == 2)
                        {
                            UnlockIcon();
                        }
                        Debug.Log("发放奖励完成");
                    };
                }
                else
                {
                    Debug.Log("广告没加载好");
                }
                break;
            case RuntimePlatform.Android:
                if (TGSDK.CouldShowAd("YOUR_ANDROID_AD_SCENE_ID"))
                {
                    Debug.Log("播放广告");
                    TGSDK.ShowAd("YOUR_ANDROID_AD_SCENE_ID");
                    // Same flow as the iOS branch, with the Android ad scene ID.
                    TGSDK.AdRewardSuccessCallback = (string ret) =>
                    {
                        Debug.Log("发放奖励");
                        if (kind == 1)
                        {
                            DisplayTipIcon();
                        }
                        else if (kind == 2)
                        {
                            UnlockIcon();
                        }
                        Debug.Log("发放奖励完成");
                    };
                }
                else
                {
                    Debug.Log("广告没加载好");
                }
                break;
        }
    }

    /// <summary>
    /// 解锁装束（根据所选章节决定解锁哪件）
    /// </summary>
    void UnlockIcon() {
        string iconName = string.Empty;
        string intro = string.Empty;
        // Chapters 1 to 8 each set two PlayerPrefs keys to 1 and save. The first key is the
        // chapter−1 entry of the ninth level's starMatchList, the second is threeStarN; the
        // chapter's category manager then gets its box. Example: chapter 3 sets
        // levelList[8].starMatchList[2] and threeStar3, calls ManagerHat.InstanHat(hatGo) and
        // shows Icon1001102. That list needs at least eight entries or the indexing throws. Any
        // other chapter, 9 included, matches no case: nothing is saved and iconName stays empty,
        // so the path is just Icon/.
        switch (managerMonologue.selectedChapter)
        {
            case 1:
                PlayerPrefs.SetInt(Assets.Scripts.LevelTableParse.levelList[8].starMatchList[0], 1);
                PlayerPrefs.SetInt("threeStar1", 1);
                // Save writes the prefs to storage at once instead of waiting for a normal quit.
                PlayerPrefs.Save();
                ManagerHair.instanHair(hairGo);//解锁发型
                iconName = "Icon1000701";
                intro = "获得新装束";
                break;
            case 2:
                PlayerPrefs.SetInt(Assets.Scripts.LevelTableParse.levelList[8].starMatchList[1], 1);
                PlayerPrefs.SetInt("threeStar2", 1);
                PlayerPrefs.Save();
                ManagerCoat.instanCoat(coatGo);
                iconName = "Icon1001101";
                intro = "获得新装束";
                break;
            case 3:
                PlayerPrefs.SetInt(Assets.Scripts.LevelTableParse.levelList[8].starMatchList[2], 1);
                PlayerPrefs.SetInt("threeStar3", 1);
                PlayerPrefs.Save();
                ManagerHat.InstanHat(hatGo);
                iconName = "Icon1001102";
                intro = "获得新装束";
                break;
            case 4:
                PlayerPrefs.SetInt(Assets.Scripts.LevelTableParse.levelList[8].starMatchList[3], 1);
                PlayerPrefs.SetInt("threeStar4", 1);
                PlayerPrefs.Save();
                ManagerShirt.InstanShirt(shirtGo);
                iconName = "Icon1001103";
                intro = "获得新装束";
                break;
            case 5:
                PlayerPrefs.SetInt(Assets.Scripts.LevelTableParse.levelList[8].starMatchList[4], 1);
                PlayerPrefs.SetInt("threeStar5", 1);
                PlayerPrefs.Save();
                ManagerShoes.InstanShoes(shoesGo);
                iconName = "Icon1001104";
                intro = "获得新装束";
                break;
            case 6:
                PlayerPrefs.SetInt(Assets.Scripts.LevelTableParse.levelList[8].starMatchList[5], 1);
                PlayerPrefs.SetInt("threeStar6", 1);
                PlayerPrefs.Save();
                ManagerSocks.InstanSocks(socksGo);
                iconName = "Icon1001105";
                intro = "获得新装束";
                break;
            case 7:
                PlayerPrefs.SetInt(Assets.Scripts.LevelTableParse.levelList[8].starMatchList[6], 1);
                PlayerPrefs.SetInt("threeStar7", 1);
                PlayerPrefs.Save();
                ManagerBottoms.InstanBottoms(bottomsGo);
                iconName = "Icon1000602";
                intro = "获得新装束";
                break;
            case 8:
                PlayerPrefs.SetInt(Assets.Scripts.LevelTableParse.levelList[8].starMatchList[7], 1);
                PlayerPrefs.SetInt("threeStar8", 1);
                PlayerPrefs.Save();
                ManagerHandheld.InstanHandheld(handheldGo);
                iconName = "Icon1001004";
                intro = "获得新装束";
                break;
        }
        //介绍
        string path = "Icon/" + iconName;
        // Unlock results use the ImageDis slot and hide Image, the reverse of DisplayTipIcon, so
        // the two kinds of tip fill different image slots in the same popup.
        introTxt.text = intro;
        Image img = transform.FindChild("LayerTip/Image/Image").GetComponent<Image>();
        img.gameObject.SetActive(false);
        Image imgDis = transform.FindChild("LayerTip/Image/ImageDis").GetComponent<Image>();
        imgDis.gameObject.SetActive(true);
        imgDis.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
        // The scale is reset to a tenth before SetActive, so the pop starts small even if an
        // earlier tween left the layer at full size.
        transform.FindChild("LayerTip").localScale = new Vector3(0.1f, 0.1f, 1);
        transform.FindChild("LayerTip").gameObject.SetActive(true);
        Tweener scaleBigButton = transform.FindChild("LayerTip").DOScale(new Vector3(1f, 1f, 1), 0.1f);//按钮放大动画
        scaleBigButton.SetEase(Ease.OutBack);//缓动方式--效果是放大一点再回到正常
    }


    /// <summary>
    /// 显示提示图标（后端）
    /// </summary>
    public void DisplayTipIcon()
    {
        //派发匹配信息
        if (managerMonologue.selectedChapter == 1)
        {
            // Chapter n copies levelList[n−1]'s starMatchList into the scratch list, for n from 1
            // to 9; any other chapter adds nothing.
            foreach (string star in controllerStart.levelList[0].starMatchList)
            {
                starMatchList.Add(star);
            }
        }
        else if (managerMonologue.selectedChapter == 2)
        {
            foreach (string star in controllerStart.levelList[1].starMatchList)
            {
                starMatchList.Add(star);
            }
        }
        else if (managerMonologue.selectedChapter == 3)
        {
            foreach (string star in controllerStart.levelList[2].starMatchList)
            {
                starMatchList.Add(star);
            }
        }
        else if (managerMonologue.selectedChapter == 4)
        {
            foreach (string star in controllerStart.levelList[3].starMatchList)
            {
                starMatchList.Add(star);
            }
        }
        else if (managerMonologue.selectedChapter == 5)
        {
            foreach (string star in controllerStart.levelList[4].starMatchList)
            {
                starMatchList.Add(star);
            }
        }
        else if (managerMonologue.selectedChapter == 6)
        {
            foreach (string star in controllerStart.levelList[5].starMatchList)
            {
                starMatchList.Add(star);
            }
        }
        else if (managerMonologue.selectedChapter == 7)
        {
            foreach (string star in controllerStart.levelList[6].starMatchList)
            {
                starMatchList.Add(star);
            }
        }
        else if (managerMonologue.selectedChapter == 8)
        {
            foreach (string star in controllerStart.levelList[7].starMatchList)
            {
                starMatchList.Add(star);
            }
        }
        else if (managerMonologue.selectedChapter == 9)
        {
            foreach (string star in controllerStart.levelList[8].starMatchList)
            {
                starMatchList.Add(star);
            }
        }
        //根据匹配信息随机选择匹配目标icon在里显示
        int index = Random.Range(0, starMatchList.Count);
        // The index drawn above comes from Random.Range with an exclusive upper bound, so with 4
        // targets it is 0 to 3. An empty list gives 0 and the starMatchList[index] lookups below
        // throw, so the chosen level needs at least one target.
        string iconName = string.Empty;
        string intro = string.Empty;
        //发型
        foreach (Assets.Scripts.PanelMatch.TenKinds.Hair hair in ManagerHair.hairList)
        {
            // A hair counts as a match if the target equals its bang, hairBefore or hairBehind
            // value.
            if (hair.bang == starMatchList[index])
            {
                iconName = hair.icon;
                intro = hair.intro;
            }
            else if (hair.hairBefore == starMatchList[index])
            {
                iconName = hair.icon;
                intro = hair.intro;
            }
            else if (hair.hairBehind == starMatchList[index])
            {
                iconName = hair.icon;
                intro = hair.intro;
            }
        }
        //帽子
        foreach (Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Hat.Hat hat in ManagerHat.hatList)
        {
            // Every category list is scanned in full and each match overwrites iconName and intro.
            // So if one resource appears in several lists, the last scan to hit it wins, with
            // handheld items checked last; no match anywhere leaves both empty.
            if (hat.resource == starMatchList[index])
            {
                iconName = hat.icon;
                intro = hat.intro;
            }
        }
        //妆容
        foreach (Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Makeup.Makeup makeup in ManagerMakeup.makeupList)
        {
            if (makeup.resource == starMatchList[index])
            {
                iconName = makeup.icon;
                intro = makeup.intro;
            }
        }
        //短袖
        foreach (Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Shirt.Shirt shirt in ManagerShirt.shirtList)
        {
            if (shirt.resource == starMatchList[index])
            {
                iconName = shirt.icon;
                intro = shirt.intro;
            }
        }
        //裤子
        foreach (Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Bottoms.Bottoms bottoms in ManagerBottoms.bottomsList)
        {
            if (bottoms.resource == starMatchList[index])
            {
                iconName = bottoms.icon;
                intro = bottoms.intro;
            }
        }        //外套
        foreach (Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Coat.Coat coat in ManagerCoat.coatList)
        {
            if (coat.resource == starMatchList[index])
            {
                iconName = coat.icon;
                intro = coat.intro;
            }
        }
        //袜子
        foreach (Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Socks.Socks socks in ManagerSocks.socksList)
        {
            if (socks.resource == starMatchList[index])
            {
                iconName = socks.icon;
                intro = socks.intro;
            }
        }
        //鞋子
        foreach (Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Shoes.Shoes shoes in ManagerShoes.shoesList)
        {
            if (shoes.resource == starMatchList[index])
            {
                iconName = shoes.icon;
                intro = shoes.intro;
            }
        }
        //手持物
        foreach (Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Handheld.Handheld handheld in ManagerHandheld.handheldList)
        {
            if (handheld.resource == starMatchList[index])
            {
                iconName = handheld.icon;
                intro = handheld.intro;
            }
        }

        //显示
        string path = "Icon/" + iconName;
        introTxt.text = intro;
        Image img = transform.FindChild("LayerTip/Image/Image").GetComponent<Image>();
        // Hint results show the Image slot and hide ImageDis.
        img.gameObject.SetActive(true);
        img.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
        Image imgDis = transform.FindChild("LayerTip/Image/ImageDis").GetComponent<Image>();
        imgDis.gameObject.SetActive(false);
        transform.FindChild("LayerTip").localScale = new Vector3(0.1f, 0.1f, 1);
        transform.FindChild("LayerTip").gameObject.SetActive(true);
        Tweener scaleBigButton = transform.FindChild("LayerTip").DOScale(new Vector3(1f, 1f, 1), 0.1f);//按钮放大动画
        scaleBigButton.SetEase(Ease.OutBack);//缓动方式--效果是放大一点再回到正常
        // Clearing at the end keeps earlier targets out of the next draw; without it, a second
        // hint would pick from two levels' lists at once.
        starMatchList.Clear();
    }
    /// <summary>
    ///关闭预览提示面板
    /// </summary>
    void CloseTipInterface()
    {
        // closeBtn sits at LayerTip/Image/Button, so its parent's parent is LayerTip itself. The
        // layer shrinks to a tenth in 0.1 s, then on completion it is hidden and restored to scale
        // 1.
        Tweener scaleSmall = closeBtn.transform.parent.parent.DOScale(new Vector3(0.1f, 0.1f, 1f), 0.1f);
        scaleSmall.SetEase(Ease.InBack);
        scaleSmall.OnComplete(() =>
        {
            closeBtn.transform.parent.parent.gameObject.SetActive(false);
            closeBtn.transform.parent.parent.localScale = new Vector3(1f, 1f, 1f);
        });
    }
}
