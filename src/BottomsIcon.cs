/*
 * Shows the chosen bottoms on the player and marks its icon whenever this icon's toggle changes.
 * Start caches the Toggle and hooks it to OnToggleValueChanged, which passes bottomsNo first to
 * ChangeBottoms and then to UpdateIconState. Both look the number up in ManagerBottoms.bottomsList
 * and show the match only while the toggle is on, hiding every other garment or icon highlight.
 * ChangeBottoms then swaps underwear and pajamas by what is worn.
 */
using UnityEngine;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Bottoms;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Coat;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Shirt;
using UnityEngine.UI;

public class BottomsIcon : MonoBehaviour
{
    /// <summary>
    /// Table number of the item this icon stands for; ManagerBottoms sets it on each clone.
    /// </summary>
    public int bottomsNo = 0;
    public ManagerPlayer managerPlayer;
    Toggle toggle;
    // Use this for initialization
    void Start()
    {
        // toggle is set only here, so a change reaching the methods below before Start would find
        // it null.
        toggle = transform.GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(OnToggleValueChanged);
    }
    void OnToggleValueChanged(bool arg0)
    {
        ChangeBottoms(bottomsNo);
        UpdateIconState(bottomsNo);
    }
    /// <summary>
    /// 更改服装
    /// </summary>
    /// <param name="matchNo">Bottoms 编号</param>
    public void ChangeBottoms(int matchNo)
    {
        // 匹配编号

        for (int i = 0; i < ManagerBottoms.bottomsList.Count; i++)
        {
            if (ManagerBottoms.bottomsList[i].no == matchNo)
            {

                for (int j = 0; j < managerPlayer.bottomsGoList.Count; j++)
                {
                    // Entries meet player objects by exact name; e.g. toggle on, resource "B2",
                    // objects B1, B2, B3: only B2 ends up active.
                    if (ManagerBottoms.bottomsList[i].resource == managerPlayer.bottomsGoList[j].name)
                    {
                        if (toggle.isOn)
                        {
                            managerPlayer.bottomsGoList[j].SetActive(true);
                        }
                        else
                        {
                            managerPlayer.bottomsGoList[j].SetActive(false);
                        }
                    }
                    else
                    {
                        // Only one bottoms object stays active, and turning the toggle off leaves
                        // none.
                        managerPlayer.bottomsGoList[j].SetActive(false);
                    }

                }

            }

        }
        // Stays true only if no object in the coat, shirt or bottoms lists is active after the
        // switch above.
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
        // E.g. switching the only worn bottoms off with no coat or shirt on hides bra and briefs
        // and shows pajamas.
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
    /// 更新下装的图标
    /// </summary>
    private void UpdateIconState(int matchNo)
    {
        // 匹配编号
        for (int i = 0; i < ManagerBottoms.bottomsList.Count; i++)
        {
            if (ManagerBottoms.bottomsList[i].no == matchNo)
            {

                for (int j = 0; j < ManagerBottoms.bottomsIconList.Count; j++)
                {
                    // Icons are matched by sprite name, which ManagerBottoms loads from "Icon/"
                    // plus this same icon string.
                    if (ManagerBottoms.bottomsList[i].icon == ManagerBottoms.bottomsIconList[j].GetComponent<Image>().sprite.name)
                    {
                        if (toggle.isOn)
                        {
                            ManagerBottoms.bottomsIconList[j].transform.FindChild("Image").gameObject.SetActive(true);
                        }
                        else
                        {
                            ManagerBottoms.bottomsIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        ManagerBottoms.bottomsIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                    }
                }


            }

        }
    }
}
