/*
 * Keeps the bottoms table entries and their icon objects in static lists shared with BottomsIcon.
 * InstantiateIcon clones the panel's template Icon once per entry, but an entry whose resource is
 * in LevelTableParse.levelList[8].starMatchList is cloned only when PlayerPrefs holds a nonzero
 * value under that resource, and num records the last such entry. InstanBottoms later adds one
 * more clone bound to the entry at num.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Bottoms;
using UnityEngine.UI;

public class ManagerBottoms : MonoBehaviour
{
    public static GameObject icon;
    public static GameObject iconContainer;
    public static List<Bottoms> bottomsList = new List<Bottoms>();
    public static List<GameObject> bottomsIconList = new List<GameObject>();
    static int num = 0;
    public static void InstantiateIcon(GameObject bottomsGameObject)
    {
        icon = bottomsGameObject.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = bottomsGameObject.transform.FindChild("ScrollRect/IconContainer").gameObject;

        for (int i = 0; i < ManagerBottoms.bottomsList.Count; i++)
        {
            bool isInstantiate = true;
            // Entries absent from this list are always cloned; a listed one is skipped when its
            // saved value is 0 or missing, e.g. saved 1 means cloned.
            foreach (string name in LevelTableParse.levelList[8].starMatchList)
            {
                if (ManagerBottoms.bottomsList[i].resource == name)
                {


                    if (PlayerPrefs.HasKey(ManagerBottoms.bottomsList[i].resource))
                    {
                        int hasSave = PlayerPrefs.GetInt(ManagerBottoms.bottomsList[i].resource);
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
                        // A missing key is created as 0, so the entry stays hidden until something
                        // writes another value.
                        isInstantiate = false;
                        PlayerPrefs.SetInt(ManagerBottoms.bottomsList[i].resource, 0);
                        PlayerPrefs.Save();
                    }
                    // Set for every listed entry whether cloned or not, so num ends as the index
                    // of the last listed one.
                    num = i;

                }
            }

            if (isInstantiate)
            {
                GameObject item = Instantiate(icon);
                item.SetActive(true);
                // SetParent keeps the world transform by default, so local rotation and scale are
                // reset to identity right after.
                item.transform.SetParent(iconContainer.transform);
                item.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
                item.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                Image image = item.GetComponent<Image>();
                string resourceImage = "Icon/" + ManagerBottoms.bottomsList[i].icon;
                image.sprite = Resources.Load(resourceImage, typeof(Sprite)) as Sprite;
                Text text = item.transform.FindChild("Text").GetComponent<Text>();
                text.text = ManagerBottoms.bottomsList[i].name;
                BottomsIcon bottomsIcon = item.GetComponent<BottomsIcon>();
                bottomsIcon.bottomsNo = ManagerBottoms.bottomsList[i].no;
                // BottomsIcon.UpdateIconState walks this list to move the highlight.
                bottomsIconList.Add(item);
            }

        }
    }


    public static void InstanBottoms(GameObject Go)
    {
        icon = Go.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = Go.transform.FindChild("ScrollRect/IconContainer").gameObject;
        GameObject item = Instantiate(icon);
        item.SetActive(true);
        item.transform.SetParent(iconContainer.transform);
        item.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
        item.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        Image image = item.GetComponent<Image>();
        string resourceImage = "Icon/Icon1000602";
        image.sprite = Resources.Load(resourceImage, typeof(Sprite)) as Sprite;

        BottomsIcon bottomsIcon = item.GetComponent<BottomsIcon>();
        // num keeps its last value from InstantiateIcon, or 0 if that never met a listed entry, so
        // bottomsList must not be empty here.
        bottomsIcon.bottomsNo = ManagerBottoms.bottomsList[num].no;


        bottomsIconList.Add(item);

    }
}
