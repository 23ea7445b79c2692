/*
 * Builds the hair selection list. InstantiateIcon clones the panel's template Icon once per entry
 * in hairList, fills in the sprite, name and hairNo, and records each clone in hairIconList.
 * Entries whose bang value appears in the star list of LevelTableParse.levelList[8] are cloned
 * only when their PlayerPrefs flag is non-zero; a missing flag is saved as 0, so those entries
 * start hidden. instanHair adds one more icon, with a fixed sprite, for the last such entry found.
 * All state is static and shared.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.PanelMatch.TenKinds;
using UnityEngine.UI;
using LitJson;
using Assets.Scripts;

/// <summary>
/// 发型
/// </summary>
public class ManagerHair : MonoBehaviour
{

    public static GameObject icon;
    public static GameObject iconContainer;
    /// <summary>
    /// This list must be filled before InstantiateIcon runs, because nothing here loads it.
    /// </summary>
    public static List<Hair> hairList = new List<Hair>();
    /// <summary>
    /// This list only grows: every clone built by either method is appended, and each repeat call
    /// adds a further set.
    /// </summary>
    public static List<GameObject> hairIconList = new List<GameObject>();
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// This holds the index of the last hairList entry that matched the star list; it stays 0 if
    /// none matched.
    /// </summary>
    private static int num = 0;

    public static void InstantiateIcon(GameObject hairGameObject)
    {
        // These paths are looked up under the passed panel; the template Icon is cloned and is not
        // shown itself.
        icon = hairGameObject.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = hairGameObject.transform.FindChild("ScrollRect/IconContainer").gameObject;
        for (int i = 0; i < hairList.Count; i++)
        {
            bool isInstantiate = true;//是否可以实例化这件衣服
            // The entry is checked against every name in the star list; only a match makes saved
            // data decide its visibility.
            foreach (string starName in LevelTableParse.levelList[8].starMatchList)
            {
                if (hairList[i].bang == starName)
                {
                    //有这key
                    if (PlayerPrefs.HasKey(hairList[i].bang))
                    {
                        // Flag 0 hides the icon, while 1 or any other stored value leaves
                        // isInstantiate true, so the icon is built.
                        int hasSave = PlayerPrefs.GetInt(hairList[i].bang);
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
                        // On first sight no flag exists yet, so the entry is hidden and a 0 flag
                        // is saved under its bang value.
                        isInstantiate = false;
                        PlayerPrefs.SetInt(hairList[i].bang, 0);
                        PlayerPrefs.Save();
                    }
                    // instanHair reads this index later; when several entries match, the last one
                    // wins.
                    num = i;
                }
            }
            if (isInstantiate)
            {
                GameObject goIcon = Instantiate(icon);
                // The clone is activated explicitly, so the template can stay inactive in the
                // container.
                goIcon.SetActive(true);
                // SetParent keeps the world transform, so local rotation and scale are reset to
                // identity next to fit the container.
                goIcon.transform.SetParent(iconContainer.transform);
                goIcon.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
                goIcon.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                Image image = goIcon.GetComponent<Image>();
                string path = "Icon/" + hairList[i].icon;
                image.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
                Text iconName = goIcon.transform.FindChild("Text").GetComponent<Text>();
                iconName.text = hairList[i].name;
                HairIcon hairIcon = goIcon.GetComponent<HairIcon>();
                hairIcon.hairNo = hairList[i].no;
                hairIconList.Add(goIcon);
            }
        }
    }


    /// <summary>
    /// Needs hairList to be non-empty, and InstantiateIcon must run first so that num points at a
    /// star-list entry; each call adds one more icon.
    /// </summary>
    public static void instanHair(GameObject Go)
    {
        icon = Go.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = Go.transform.FindChild("ScrollRect/IconContainer").gameObject;
        GameObject goIcon = Instantiate(icon);
        goIcon.SetActive(true);
        goIcon.transform.SetParent(iconContainer.transform);
        goIcon.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
        goIcon.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        Image image = goIcon.GetComponent<Image>();
        // The sprite comes from a fixed path rather than from the entry's icon value, and no name
        // text is set.
        string path = "Icon/Icon1000701";
        image.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
        HairIcon hairIcon = goIcon.GetComponent<HairIcon>();
        hairIcon.hairNo = hairList[num].no;
        hairIconList.Add(goIcon);
    }
}
