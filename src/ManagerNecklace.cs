/*
 * Builds the necklace selection list from the static necklaceList. For each entry, InstantiateIcon
 * decides visibility: entries named in the star list of LevelTableParse.levelList[8] need a
 * non-zero PlayerPrefs flag under their resource, and a missing flag is saved as 0. Every visible
 * entry gets a clone of the template Icon with its sprite, name and necklaceNo, and the clone is
 * appended to necklaceIconList, which NecklaceIcon scans for selection markers.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Necklace;
using UnityEngine.UI;
using LitJson;
using Assets.Scripts;

/// <summary>
/// 项链
/// </summary>
public class ManagerNecklace : MonoBehaviour {

    public static GameObject icon;
    public static GameObject iconContainer;
    /// <summary>
    /// This list must be filled before InstantiateIcon runs; NecklaceIcon looks items up in it by
    /// no.
    /// </summary>
    public static List<Necklace> necklaceList = new List<Necklace>();
    /// <summary>
    /// New clones are always appended, and nothing here removes them.
    /// </summary>
    public static List<GameObject> necklaceIconList = new List<GameObject>();


    public static void InstantiateIcon(GameObject necklaceGameObject)
    {
        icon = necklaceGameObject.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = necklaceGameObject.transform.FindChild("ScrollRect/IconContainer").gameObject;

        for (int i = 0; i < necklaceList.Count; i++)
        {
            bool isInstantiate = true;//是否可以实例化这件衣服
            foreach (string starName in LevelTableParse.levelList[8].starMatchList)
            {
                // A match is logged, and its visibility then depends on the saved flag.
                if (necklaceList[i].resource == starName)
                {
                    Debug.Log("需要隐藏的图标" + necklaceList[i].icon);
                    //有这key
                    if (PlayerPrefs.HasKey(necklaceList[i].resource))
                    {
                        // Only a stored 0 blocks the icon; 1 or any other value lets it through.
                        int hasSave = PlayerPrefs.GetInt(necklaceList[i].resource);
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
                        // First run for this item: it is hidden, and a 0 flag is written so the
                        // key exists.
                        isInstantiate = false;
                        PlayerPrefs.SetInt(necklaceList[i].resource, 0);
                        PlayerPrefs.Save();
                    }
                }
            }

            if (isInstantiate)
            {
                GameObject goIcon = Instantiate(icon);
                goIcon.SetActive(true);
                // After SetParent keeps the world pose, rotation and scale are reset to identity.
                goIcon.transform.SetParent(iconContainer.transform);
                goIcon.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
                goIcon.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                Image image = goIcon.GetComponent<Image>();
                string path = "Icon/" + necklaceList[i].icon;
                image.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
                Text iconName = goIcon.transform.FindChild("Text").GetComponent<Text>();
                iconName.text = necklaceList[i].name;
                NecklaceIcon necklaceIcon = goIcon.GetComponent<NecklaceIcon>();
                // necklaceNo links the clone to its data entry for NecklaceIcon.
                necklaceIcon.necklaceNo = necklaceList[i].no;
                necklaceIconList.Add(goIcon);
            }
        }

    }
}
