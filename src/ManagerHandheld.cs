/*
 * Builds the handheld selection list from the static handheldList. InstantiateIcon clones the
 * panel's template Icon for each entry, sets the sprite from Icon/ plus icon, the name text and
 * handheldNo, and adds the clone to handheldIconList. Entries whose resource appears in the star
 * list of LevelTableParse.levelList[8] get an icon only when their PlayerPrefs flag, keyed by
 * resource, is non-zero. InstanHandheld then adds one more icon with a fixed sprite for the last
 * such entry, using num.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Handheld;
using UnityEngine.UI;
using LitJson;
using Assets.Scripts;

/// <summary>
///道具
/// </summary>
public class ManagerHandheld : MonoBehaviour
{

    public static GameObject icon;
    public static GameObject iconContainer;
    /// <summary>
    /// This list must be filled before InstantiateIcon runs; HandheldIcon also reads it to find
    /// items by number.
    /// </summary>
    public static List<Handheld> handheldList = new List<Handheld>();
    /// <summary>
    /// HandheldIcon.UpdateIconState walks this list to move the selection marker, and nothing here
    /// ever clears it.
    /// </summary>
    public static List<GameObject> handheldIconList = new List<GameObject>();

    /// <summary>
    /// This is the index of the last handheldList entry whose resource matched the star list; it
    /// stays 0 when there is no match.
    /// </summary>
    private static int num = 0;

    public static void InstantiateIcon(GameObject handheldGameObject)
    {
        icon = handheldGameObject.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = handheldGameObject.transform.FindChild("ScrollRect/IconContainer").gameObject;

        for (int i = 0; i < handheldList.Count; i++)
        {
            bool isInstantiate = true;//是否可以实例化这件衣服
            // Only entries named in the star list are gated; all other entries always get an icon.
            foreach (string starName in LevelTableParse.levelList[8].starMatchList)
            {
                if (handheldList[i].resource == starName)
                {
                    //有这key
                    if (PlayerPrefs.HasKey(handheldList[i].resource))
                    {
                        // Example: a stored 0 skips the icon, while a stored 1 or 2 leaves
                        // isInstantiate true and builds it.
                        int hasSave = PlayerPrefs.GetInt(handheldList[i].resource);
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
                        // No saved flag means the item is treated as locked, and a 0 is stored so
                        // later runs find the key.
                        isInstantiate = false;
                        PlayerPrefs.SetInt(handheldList[i].resource, 0);
                        PlayerPrefs.Save();
                    }
                    // InstanHandheld uses this index afterwards; each later match overwrites it.
                    num = i;
                }
            }
            if (isInstantiate)
            {
                GameObject goIcon = Instantiate(icon);
                goIcon.SetActive(true);
                // Because SetParent keeps the world pose, the two lines after it restore identity
                // rotation and unit scale.
                goIcon.transform.SetParent(iconContainer.transform);
                goIcon.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
                goIcon.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                Image image = goIcon.GetComponent<Image>();
                string path = "Icon/" + handheldList[i].icon;
                image.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
                Text iconName = goIcon.transform.FindChild("Text").GetComponent<Text>();
                iconName.text = handheldList[i].name;
                HandheldIcon scriptHandheld = goIcon.GetComponent<HandheldIcon>();
                // handheldNo links the clone to its data entry, which HandheldIcon looks up on
                // each toggle.
                scriptHandheld.handheldNo = handheldList[i].no;
                handheldIconList.Add(goIcon);
            }
        }

    }


    /// <summary>
    /// Run InstantiateIcon first so num is meaningful; an empty handheldList makes
    /// handheldList[num] fail, and repeat calls add more icons.
    /// </summary>
    public static void InstanHandheld(GameObject Go)
    {
        icon = Go.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = Go.transform.FindChild("ScrollRect/IconContainer").gameObject;
        GameObject goIcon = Instantiate(icon);
        goIcon.SetActive(true);
        goIcon.transform.SetParent(iconContainer.transform);
        goIcon.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
        goIcon.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        Image image = goIcon.GetComponent<Image>();
        // A fixed sprite path is used here, and the name text is left as it is on the template.
        string path = "Icon/Icon1001004";
        image.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
        HandheldIcon scriptHandheld = goIcon.GetComponent<HandheldIcon>();
        scriptHandheld.handheldNo = handheldList[num].no;
        handheldIconList.Add(goIcon);
    }
}
