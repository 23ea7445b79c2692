/*
 * Changes the player's hairstyle and marks its icon whenever this icon's toggle changes. Start
 * caches the Toggle and hooks OnToggleValueChanged, which runs ChangeMatch and then
 * UpdateIconState with hairNo. ChangeMatch finds the ManagerHair.hairList entry with that number
 * and walks bangGoList, hairBeforeGoList and hairBehindGoList in turn, showing the object whose
 * name the entry gives while the toggle is on and hiding all others. Unlike the clothing icons it
 * touches no underwear or pajamas.
 */
using UnityEngine;
using Assets.Scripts.PanelMatch.TenKinds;
using UnityEngine.UI;

public class HairIcon : MonoBehaviour
{
    /// <summary>
    /// Compared with Hair.no of each table entry.
    /// </summary>
    public int hairNo = 0;
    public ManagerPlayer managerPlayer;
    // 开关按钮
    Toggle toggle;
    // Use this for initialization
    void Start()
    {

        // Only Start assigns toggle, so ChangeMatch and UpdateIconState rely on it having run.
        toggle = transform.GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(OnToggleValueChanged);
        
    }

    void OnToggleValueChanged(bool arg0)
    {
        ChangeMatch(hairNo);
        UpdateIconState(hairNo);
    }

    /// <summary>
    /// 更改发型
    /// </summary>
    /// <param name="matchNo">发型编号</param>
    public void ChangeMatch(int matchNo)
    {
        // 匹配编号

        for (int i = 0; i < ManagerHair.hairList.Count; i++)
        {
            // Duplicate numbers make each matching entry rerun the three passes, so the last one
            // decides what stays visible.
            if (ManagerHair.hairList[i].no == matchNo)
            {
                for (int j = 0; j < managerPlayer.bangGoList.Count; j++)
                {
                    // The three passes are independent: an entry whose bang string names no object
                    // in bangGoList leaves every bang hidden, while its other two parts can still
                    // show.
                    if (ManagerHair.hairList[i].bang == managerPlayer.bangGoList[j].name)
                    {
                        if (toggle.isOn)
                        {
                            managerPlayer.bangGoList[j].SetActive(true);
                        }
                        else
                        {
                            managerPlayer.bangGoList[j].SetActive(false);
                        }

                    }
                    else
                    {
                        managerPlayer.bangGoList[j].SetActive(false);
                    }
                }
                // E.g. toggle on with hairBefore "H2" and objects H1, H2: H2 shows and H1 hides;
                // toggle off hides both.
                for (int k = 0; k < managerPlayer.hairBeforeGoList.Count; k++)
                {
                    if (ManagerHair.hairList[i].hairBefore == managerPlayer.hairBeforeGoList[k].name)
                    {
                        if (toggle.isOn)
                        {
                            managerPlayer.hairBeforeGoList[k].SetActive(true);
                        }
                        else
                        {
                            managerPlayer.hairBeforeGoList[k].SetActive(false);
                        }
                    }
                    else
                    {
                        managerPlayer.hairBeforeGoList[k].SetActive(false);
                    }
                }
                for (int l = 0; l < managerPlayer.hairBehindGoList.Count; l++)
                {

                    if (ManagerHair.hairList[i].hairBehind == managerPlayer.hairBehindGoList[l].name)
                    {
                        if (toggle.isOn)
                        {
                            managerPlayer.hairBehindGoList[l].SetActive(true);
                        }
                        else
                        {
                            managerPlayer.hairBehindGoList[l].SetActive(false);
                        }
                    }
                    else
                    {
                        managerPlayer.hairBehindGoList[l].SetActive(false);
                    }
                }
            }

        }
    }

    /// <summary>
    /// 更新头发的图标
    /// </summary>
    private void UpdateIconState(int matchNo)
    {
        // 匹配编号
        for (int i = 0; i < ManagerHair.hairList.Count; i++)
        {
            if (ManagerHair.hairList[i].no == matchNo)
            {

                for (int j = 0; j < ManagerHair.hairIconList.Count; j++)
                {
                    // Icon match is by the Image sprite's name, so it depends on each icon's
                    // sprite having been loaded under this icon string.
                    if (ManagerHair.hairList[i].icon == ManagerHair.hairIconList[j].GetComponent<Image>().sprite.name)
                    {
                        if (toggle.isOn)
                        {
                            ManagerHair.hairIconList[j].transform.FindChild("Image").gameObject.SetActive(true);
                        }
                        else
                        {
                            ManagerHair.hairIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        // Icons of other styles lose their highlight, leaving only this entry's
                        // icon marked while on.
                        ManagerHair.hairIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                    }
                }


            }

        }
    }
}
