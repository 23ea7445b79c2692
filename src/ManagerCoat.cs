/*
 * Holds the coat table entries and the icon objects built for them in static lists that CoatIcon
 * reads. InstantiateIcon clones the template Icon under the panel's IconContainer for each entry,
 * except that an entry named in LevelTableParse.levelList[8].starMatchList needs a nonzero
 * PlayerPrefs value under its resource. instanCoat adds one extra icon for the entry last recorded
 * in num.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Coat;
using UnityEngine.UI;

public class ManagerCoat : MonoBehaviour
{
    public static GameObject icon;
    public static GameObject iconContainer;
    public static List<Coat> coatList = new List<Coat>();
    public static List<GameObject> coatIconList = new List<GameObject>();
    static int num = 0;
    public static void InstantiateIcon(GameObject coatGameObject)
    {
        // Both paths are fixed under the panel passed in; a renamed child makes FindChild return
        // null and this line throw.
        icon = coatGameObject.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = coatGameObject.transform.FindChild("ScrollRect/IconContainer").gameObject;

        for (int i = 0; i < ManagerCoat.coatList.Count; i++)
        {
            bool isInstantiate = true;
            foreach (string name in LevelTableParse.levelList[8].starMatchList)
            {
                if (ManagerCoat.coatList[i].resource == name)
                {


                    if (PlayerPrefs.HasKey(ManagerCoat.coatList[i].resource))
                    {
                        int hasSave = PlayerPrefs.GetInt(ManagerCoat.coatList[i].resource);
                        // Value 0 hides the entry; 1 and any other value leave it shown.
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
                        isInstantiate = false;
                        PlayerPrefs.SetInt(ManagerCoat.coatList[i].resource, 0);
                        // Save writes the new 0 to disk at once instead of waiting for the
                        // application to quit.
                        PlayerPrefs.Save();
                    }
                    // Overwritten for each listed entry, so only the last listed one is
                    // remembered.
                    num = i;

                }
            }

            if (isInstantiate)
            {
                GameObject item = Instantiate(icon);
                item.SetActive(true);
                item.transform.SetParent(iconContainer.transform);
                item.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
                item.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                Image image = item.GetComponent<Image>();
                string resourceImage = "Icon/" + ManagerCoat.coatList[i].icon;
                // The sprite is loaded from Resources/Icon; a missing file leaves sprite null.
                image.sprite = Resources.Load(resourceImage, typeof(Sprite)) as Sprite;
                Text text = item.transform.FindChild("Text").GetComponent<Text>();
                text.text = ManagerCoat.coatList[i].name;
                CoatIcon coatIcon = item.GetComponent<CoatIcon>();
                coatIcon.coatNo = ManagerCoat.coatList[i].no;
                coatIconList.Add(item);
            }

        }
    }


    public static void instanCoat(GameObject Go)
    {
        icon = Go.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = Go.transform.FindChild("ScrollRect/IconContainer").gameObject;
        GameObject item = Instantiate(icon);
        item.SetActive(true);
        item.transform.SetParent(iconContainer.transform);
        item.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
        item.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        Image image = item.GetComponent<Image>();
        string resourceImage = "Icon/Icon1001101";
        image.sprite = Resources.Load(resourceImage, typeof(Sprite)) as Sprite;

        CoatIcon coatIcon = item.GetComponent<CoatIcon>();
        // Uses num from the last InstantiateIcon call, so that call comes first; coatList must
        // hold at least num+1 entries.
        coatIcon.coatNo = coatList[num].no;


        coatIconList.Add(item);

    }
}
