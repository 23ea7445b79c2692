/*
 * Builds the makeup selection list from the static makeupList. InstantiateIcon clones the panel's
 * template Icon once for each entry, except star-list entries from LevelTableParse.levelList[8]
 * whose PlayerPrefs flag (keyed by resource) is 0 or missing. It sets each clone's sprite from
 * Icon/ plus icon, its name text and makeupNo, then appends the clone to makeupIconList for
 * MakeupIcon to use.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Makeup;
using UnityEngine.UI;
using LitJson;
using Assets.Scripts;

/// <summary>
/// 妆容
/// </summary>
public class ManagerMakeup : MonoBehaviour {

    public static GameObject icon;
    public static GameObject iconContainer;
    /// <summary>
    /// This list must be filled before InstantiateIcon is called; MakeupIcon searches it by number.
    /// </summary>
    public static List<Makeup> makeupList = new List<Makeup>();
    /// <summary>
    /// This list grows with every call and is never cleared here, so calling twice lists every icon
    /// twice.
    /// </summary>
    public static List<GameObject> makeupIconList = new List<GameObject>();


    public static void InstantiateIcon(GameObject makeupGameObject)
    {
        icon = makeupGameObject.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = makeupGameObject.transform.FindChild("ScrollRect/IconContainer").gameObject;

        for (int i = 0; i < makeupList.Count; i++)
        {
            bool isInstantiate = true;//是否可以实例化这件衣服
            foreach (string starName in LevelTableParse.levelList[8].starMatchList)
            {
                // A match puts the entry under saved-flag control and logs its icon value.
                if (makeupList[i].resource == starName)
                {
                    Debug.Log("需要隐藏的图标" + makeupList[i].icon);
                    //有这key
                    if (PlayerPrefs.HasKey(makeupList[i].resource))
                    {
                        // Example: a stored 0 means no icon is built, while a stored 1 means the
                        // icon is built.
                        int hasSave = PlayerPrefs.GetInt(makeupList[i].resource);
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
                        // With no key yet, the item stays hidden and a 0 flag is saved for later
                        // runs.
                        isInstantiate = false;
                        PlayerPrefs.SetInt(makeupList[i].resource, 0);
                        PlayerPrefs.Save();
                    }
                }
            }

            if (isInstantiate)
            {
                GameObject goIcon = Instantiate(icon);
                goIcon.SetActive(true);
                // SetParent keeps world rotation and scale, so both are reset to identity for the
                // container.
                goIcon.transform.SetParent(iconContainer.transform);
                goIcon.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
                goIcon.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                Image image = goIcon.GetComponent<Image>();
                string path = "Icon/" + makeupList[i].icon;
                image.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
                Text iconName = goIcon.transform.FindChild("Text").GetComponent<Text>();
                iconName.text = makeupList[i].name;
                MakeupIcon scriptMakeup = goIcon.GetComponent<MakeupIcon>();
                // makeupNo ties the clone to its entry for MakeupIcon's lookups.
                scriptMakeup.makeupNo = makeupList[i].no;
                makeupIconList.Add(goIcon);
            }
        }

    }
}
