/*
 * Builds the hat selection list from the static hatList. InstantiateIcon clones the template Icon
 * under ScrollRect/IconContainer for each hat, skipping star-list hats (from
 * LevelTableParse.levelList[8]) whose PlayerPrefs flag is 0 or missing, and gives each clone its
 * sprite, name and hatNo. Each clone is appended to hatIconList, which HatIcon uses for selection
 * markers. InstanHat adds one extra icon with a fixed sprite, bound to the hat at num.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Hat;
using UnityEngine.UI;
using LitJson;
using Assets.Scripts;

/// <summary>
///帽子
/// </summary>
public class ManagerHat : MonoBehaviour
{

    public static GameObject icon;
    public static GameObject iconContainer;
    /// <summary>
    /// This list must be populated before InstantiateIcon runs; HatIcon reads it by number.
    /// </summary>
    public static List<Hat> hatList = new List<Hat>();
    /// <summary>
    /// This list is appended to on every build and never emptied here.
    /// </summary>
    public static List<GameObject> hatIconList = new List<GameObject>();
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// This is the index of the last star-list hat seen in InstantiateIcon, or 0 if there was none.
    /// </summary>
    private static int num = 0;

    public static void InstantiateIcon(GameObject hatGameObject)
    {
        icon = hatGameObject.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = hatGameObject.transform.FindChild("ScrollRect/IconContainer").gameObject;
        for (int i = 0; i < hatList.Count; i++)
        {
            bool isInstantiate = true;//是否可以实例化这件衣服
            foreach (string starName in LevelTableParse.levelList[8].starMatchList)
            {
                // The hat's resource doubles as its PlayerPrefs key and as the name that is
                // compared with the star list.
                if (hatList[i].resource == starName)
                {
                    //有这key
                    if (PlayerPrefs.HasKey(hatList[i].resource))
                    {
                        // Only 0 hides the icon; any other stored value lets it be built.
                        int hasSave = PlayerPrefs.GetInt(hatList[i].resource);
                        //包括0和1
                        if (hasSave == 0)
                        {
                            isInstantiate = false;
                        }
                        else if (hasSave == 1)
                        {
                        }
                    }
                    else
                    {
                        // A missing key counts as locked, and saving 0 makes the key exist next
                        // time.
                        isInstantiate = false;
                        PlayerPrefs.SetInt(hatList[i].resource, 0);
                        PlayerPrefs.Save();
                    }
                    // When several hats match, num ends on the last one.
                    num = i;
                }
            }
            if (isInstantiate)
            {
                GameObject goIcon = Instantiate(icon);
                goIcon.SetActive(true);
                // World pose is kept by SetParent, so rotation and scale are reset to identity
                // afterwards.
                goIcon.transform.SetParent(iconContainer.transform);
                goIcon.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
                goIcon.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                Image image = goIcon.GetComponent<Image>();
                string path = "Icon/" + hatList[i].icon;
                image.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
                Text iconName = goIcon.transform.FindChild("Text").GetComponent<Text>();
                iconName.text = hatList[i].name;
                HatIcon hatIcon = goIcon.GetComponent<HatIcon>();
                hatIcon.hatNo = hatList[i].no;
                hatIconList.Add(goIcon);
            }
        }
    }


    /// <summary>
    /// Depends on InstantiateIcon having set num and on hatList having an entry at that index.
    /// </summary>
    public static void InstanHat(GameObject Go)
    {
        icon = Go.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = Go.transform.FindChild("ScrollRect/IconContainer").gameObject;
        GameObject goIcon = Instantiate(icon);
        goIcon.SetActive(true);
        goIcon.transform.SetParent(iconContainer.transform);
        goIcon.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
        goIcon.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        Image image = goIcon.GetComponent<Image>();
        // The sprite is loaded from a fixed path instead of the hat's icon field, and no name text
        // is written.
        string path = "Icon/Icon1001102";
        image.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
        HatIcon hatIcon = goIcon.GetComponent<HatIcon>();
        hatIcon.hatNo = hatList[num].no;
        hatIconList.Add(goIcon);
    }
}
