/*
 * Drives one necklace icon's toggle. A change calls ChangeNecklace, which finds the necklace
 * numbered necklaceNo in ManagerNecklace.necklaceList and shows only the player's necklace object
 * named after its resource, and only while the toggle is on. UpdateIconState then sets the child
 * Image marker on the icon whose sprite name equals that necklace's icon value and clears the
 * marker on every other icon. Both steps read toggle.isOn and the managers' static lists.
 */
using UnityEngine;
using UnityEngine.UI;

public class NecklaceIcon : MonoBehaviour {


    /// <summary>
    /// ManagerNecklace writes this from Necklace.no when it clones the icon.
    /// </summary>
    public int necklaceNo;
    /// <summary>
    /// The managers leave this field unassigned, so it has to come from the template or the
    /// inspector.
    /// </summary>
    public ManagerPlayer managerPlayer;
    private Toggle toggle;
	// Use this for initialization
	void Start () {
        toggle = this.transform.GetComponent<Toggle>();
         toggle.onValueChanged.AddListener(delegate {
             // The value passed here is a constant and is ignored; toggle.isOn supplies the actual
             // state.
             OnToggleValueChanged(false);//传递参数
         });
	}

    private void OnToggleValueChanged(bool arg0)
    {
        ChangeNecklace(necklaceNo);
        UpdateIconState(necklaceNo);
    }

    /// <summary>
    /// 切换项链
    /// </summary>
    public void ChangeNecklace(int matchNo)
    {
        // With no entry matching, nothing is changed; with duplicate numbers, the last match's
        // object is the one left on.
        for (int i = 0; i < ManagerNecklace.necklaceList.Count; i++)
        {
            if (ManagerNecklace.necklaceList[i].no == matchNo)
            {
                for (int j = 0; j < managerPlayer.necklaceGoList.Count; j++)
                {
                    // The object name must equal the resource exactly; every other object in
                    // necklaceGoList is turned off.
                    if (ManagerNecklace.necklaceList[i].resource == managerPlayer.necklaceGoList[j].name)
                    {
                        //开
                        if (toggle.isOn)
                        {
                            managerPlayer.necklaceGoList[j].SetActive(true);
                        }
                        else
                        {
                           managerPlayer.necklaceGoList[j].SetActive(false);

                        }

                    }
                    //关
                    else
                    {
                        managerPlayer.necklaceGoList[j].SetActive(false);
                    }
                }
            }
        }
    }

    private void UpdateIconState(int matchNo)
    {
        for (int i = 0; i < ManagerNecklace.necklaceList.Count; i++)
        {
            if (ManagerNecklace.necklaceList[i].no == matchNo)
            {
                for (int j = 0; j < ManagerNecklace.necklaceIconList.Count; j++)
                {
                    // A match needs the sprite's name to equal the icon value it was loaded by,
                    // and each icon needs a non-null sprite.
                    if (ManagerNecklace.necklaceList[i].icon == ManagerNecklace.necklaceIconList[j].GetComponent<Image>().sprite.name)
                    {
                        if (toggle.isOn)
                        {
                            ManagerNecklace.necklaceIconList[j].transform.FindChild("Image").gameObject.SetActive(true);
                        }
                        else
                        {
                            ManagerNecklace.necklaceIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        ManagerNecklace.necklaceIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
