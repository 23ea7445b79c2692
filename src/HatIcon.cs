/*
 * Drives one hat icon's toggle. When the toggle changes, ChangeHat finds the hat whose no equals
 * hatNo in ManagerHat.hatList, activates the player's hat object named after its resource if the
 * toggle is on, and turns off every other hat object. UpdateIconState then shows the child Image
 * marker only on the icon whose sprite name matches that hat's icon. Both steps read toggle.isOn
 * and depend on ManagerHat's static lists being filled first.
 */
using UnityEngine;
using UnityEngine.UI;

public class HatIcon : MonoBehaviour {


    /// <summary>
    /// Set by ManagerHat when it clones this icon; it is matched against Hat.no.
    /// </summary>
    public int hatNo;
    public ManagerPlayer managerPlayer;
    private Toggle toggle;
    // Use this for initialization
    void Start () {
        toggle = this.transform.GetComponent<Toggle>();
         // The passed false is not used; the current state comes from toggle.isOn.
         toggle.onValueChanged.AddListener(delegate {
             OnToggleValueChanged(false);//传递参数
         });
	}

    private void OnToggleValueChanged(bool arg0)
    {
        ChangeHat(hatNo);
        UpdateIconState(hatNo);
    }

    /// <summary>
    /// 切换帽子
    /// </summary>
    public void ChangeHat(int matchNo)
    {
        // If no hat has this number, nothing changes; with duplicate numbers, only the last
        // match's object can remain active.
        for (int i = 0; i < ManagerHat.hatList.Count; i++)
        {
            if (ManagerHat.hatList[i].no == matchNo)
            {
                for (int j = 0; j < managerPlayer.hatGoList.Count; j++)
                {
                    // Example: if the resource is a name X and the toggle is on, the object named
                    // X turns on and every other hat object turns off.
                    if (ManagerHat.hatList[i].resource == managerPlayer.hatGoList[j].name)
                    {
                        //开
                        if (toggle.isOn)
                        {
                            managerPlayer.hatGoList[j].SetActive(true);

                        }
                        else
                        {
                           managerPlayer.hatGoList[j].SetActive(false);

                        }

                    }
                    //关
                    else
                    {
                        managerPlayer.hatGoList[j].SetActive(false);

                    }
                }
            }
        }
    }

    private void UpdateIconState(int matchNo)
    {
        for (int i = 0; i < ManagerHat.hatList.Count; i++)
        {
            if (ManagerHat.hatList[i].no == matchNo)
            {
                for (int j = 0; j < ManagerHat.hatIconList.Count; j++)
                {
                    // Matching works because each icon's sprite was loaded from a path that ends
                    // in the same icon value; a null sprite here would stop the loop.
                    if (ManagerHat.hatList[i].icon == ManagerHat.hatIconList[j].GetComponent<Image>().sprite.name)
                    {
                        if (toggle.isOn)
                        {
                            ManagerHat.hatIconList[j].transform.FindChild("Image").gameObject.SetActive(true);
                        }
                        else
                        {
                            ManagerHat.hatIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        ManagerHat.hatIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
