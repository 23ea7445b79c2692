/*
 * Puts the chosen coat on the player and marks its icon whenever this icon's toggle changes.
 * OnToggleValueChanged, hooked up in Start, runs ChangeCoat and then UpdateIconState on coatNo,
 * and each finds the ManagerCoat.coatList entry with that number. ChangeCoat shows that entry's
 * object in managerPlayer.coatGoList only while the toggle is on and hides the rest, then sets
 * underwear or pajamas from what is worn, exactly as BottomsIcon does.
 */
using UnityEngine;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Coat;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Shirt;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Bottoms;
using UnityEngine.UI;

public class CoatIcon : MonoBehaviour
{
    /// <summary>
    /// Set by ManagerCoat on each cloned icon; compared with Coat.no.
    /// </summary>
    public int coatNo = 0;
    public ManagerPlayer managerPlayer;
    Toggle toggle;
    // Use this for initialization
    void Start()
    {
        // The Toggle must be on this object; toggle stays null until Start runs.
        toggle = transform.GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(OnToggleValueChanged);        
    }
    void OnToggleValueChanged(bool arg0)
    {
        ChangeCoat(coatNo);
        UpdateIconState(coatNo);
    }
    /// <summary>
    /// 更改服装
    /// </summary>
    /// <param name="matchNo">Coat 编号</param>
    public void ChangeCoat(int matchNo)
    {
        // 匹配编号

        for (int i = 0; i < ManagerCoat.coatList.Count; i++)
        {
            // With no entry of this number the coat objects are left as they are, though the
            // underwear check below still runs.
            if (ManagerCoat.coatList[i].no == matchNo)
            {

                for (int j = 0; j < managerPlayer.coatGoList.Count; j++)
                {
                    // resource must equal the GameObject's name; e.g. resource "C1" against
                    // objects C1 and C2 activates C1 when on and hides C2.
                    if (ManagerCoat.coatList[i].resource == managerPlayer.coatGoList[j].name)
                    {
                        if (toggle.isOn)
                        {
                            managerPlayer.coatGoList[j].SetActive(true);
                        }
                        else
                        {
                            managerPlayer.coatGoList[j].SetActive(false);
                        }
                    }
                    else
                    {
                        managerPlayer.coatGoList[j].SetActive(false);
                    }

                }

            }

        }
        // Worn means any object active in the coat, shirt or bottoms list; one active object is
        // enough to keep pajamas off.
        bool isNothing = true;
        for (int m = 0; m < managerPlayer.coatGoList.Count; m++)
        {
            if (managerPlayer.coatGoList[m].activeSelf)
            {
                isNothing = false;
            }
        }
        for (int k = 0; k < managerPlayer.shirtGoList.Count; k++)
        {
            if (managerPlayer.shirtGoList[k].activeSelf)
            {
                isNothing = false;
            }
        }
        for (int n = 0; n < managerPlayer.bottomsGoList.Count; n++)
        {
            if (managerPlayer.bottomsGoList[n].activeSelf)
            {
                isNothing = false;
            }
        }
        if (isNothing)
        {

            managerPlayer.bra.SetActive(false);
            managerPlayer.briefs.SetActive(false);
            managerPlayer.pajamas.SetActive(true);
        }
        else
        {
            managerPlayer.bra.SetActive(true);
            managerPlayer.briefs.SetActive(true);
            managerPlayer.pajamas.SetActive(false);
        }
    }

    /// <summary>
    /// 更新外套的图标
    /// </summary>
    private void UpdateIconState(int matchNo)
    {
        // 匹配编号
        for (int i = 0; i < ManagerCoat.coatList.Count; i++)
        {
            if (ManagerCoat.coatList[i].no == matchNo)
            {

                for (int j = 0; j < ManagerCoat.coatIconList.Count; j++)
                {
                    // sprite.name comes from the "Icon/" path ManagerCoat built from this icon
                    // string, so the two match for the icon made from this entry.
                    if (ManagerCoat.coatList[i].icon == ManagerCoat.coatIconList[j].GetComponent<Image>().sprite.name)
                    {
                        if (toggle.isOn)
                        {
                            ManagerCoat.coatIconList[j].transform.FindChild("Image").gameObject.SetActive(true);
                        }
                        else
                        {
                            ManagerCoat.coatIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        // Clearing the highlight on every other icon leaves only this entry's icon
                        // marked while the toggle is on.
                        ManagerCoat.coatIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                    }
                }


            }

        }
    }
}
