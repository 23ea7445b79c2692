/*
 * Fills a selection panel with shoes icons from the shared shoesList, cloning the template at
 * "ScrollRect/IconContainer/Icon" into its container. A pair whose resource is in the star-match
 * list of levelList[8] gets an icon only when its PlayerPrefs key holds a value other than 0.
 * InstanShoes reads num, which InstantiateIcon records, so it should run after it. Every clone is
 * added to shoesIconList, which ShoesIcon scans to mark the chosen icon.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Shoes;

public class ManagerShoes : MonoBehaviour {

    public static List<Shoes> shoesList = new List<Shoes>();
    public static List<GameObject> shoesIconList = new List<GameObject>();
    public static GameObject icon;
    public static GameObject iconContainer;
    /// <summary>
    /// Index in shoesList of the last entry found in that star-match list, whatever its saved
    /// state; it stays 0 if none is found.
    /// </summary>
    static int num = 0;

    public static void InstantiateIcon(GameObject shoesGameObject) {

        icon = shoesGameObject.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = shoesGameObject.transform.FindChild("ScrollRect/IconContainer").gameObject;
        for (int i = 0; i < shoesList.Count; i++) {
            var isInstantiate = true;//为true时创建一个服装icon
            foreach (var item in LevelTableParse.levelList[8].starMatchList) {//第九章的开星素材
                if (shoesList[i].resource == item) {

                    // A saved 0 hides the icon and any other value, not only 1, shows it. A
                    // missing key is written as 0 and saved, so on a first run the pair is hidden.
                    if (PlayerPrefs.HasKey(shoesList[i].resource)) {
                        var hasSave = PlayerPrefs.GetInt(shoesList[i].resource);
                        if (hasSave == 0) {
                            isInstantiate = false;
                        } else if (hasSave == 1) {
                          
                        }
                    } else {
                        isInstantiate = false;
                        PlayerPrefs.SetInt(shoesList[i].resource, 0);
                        PlayerPrefs.Save();
                    }
                    num = i;
                }
            }
            if (isInstantiate) {
                GameObject iconItem = GameObject.Instantiate(icon);
                iconItem.SetActive(true);

                iconItem.transform.SetParent(iconContainer.transform);
                // SetParent keeps world position by default, so local rotation and scale are reset
                // to match the container.
                iconItem.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
                iconItem.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

                Image image = iconItem.GetComponent<Image>();
                string path = "Icon/" + shoesList[i].icon;
                image.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;


                Text t = iconItem.transform.FindChild("Text").GetComponent<Text>();
                t.text = shoesList[i].name;


                ShoesIcon shoesIcon = iconItem.GetComponent<ShoesIcon>();
                shoesIcon.shoesNo = shoesList[i].no;
                shoesIconList.Add(iconItem);
            }
        }
    }

    /// <summary>
    /// Adds one more icon with a fixed sprite path and no label text, tied to shoesList[num]; each
    /// call adds another clone to shoesIconList.
    /// </summary>
    static public void InstanShoes(GameObject Go) {
        icon = Go.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = Go.transform.FindChild("ScrollRect/IconContainer").gameObject;

        GameObject iconItem = GameObject.Instantiate(icon);
        iconItem.SetActive(true);

        iconItem.transform.SetParent(iconContainer.transform);
        iconItem.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
        iconItem.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

        Image image = iconItem.GetComponent<Image>();
        string path = "Icon/Icon1001104";
        image.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;


        ShoesIcon shoesIcon = iconItem.GetComponent<ShoesIcon>();
        shoesIcon.shoesNo = shoesList[num].no;
        shoesIconList.Add(iconItem);
    }

}
