/*
 * Drives one makeup icon's toggle. On each change, ChangeMakeup looks up makeupNo in
 * ManagerMakeup.makeupList, turns on the player's makeup object whose name equals that entry's
 * resource only while the toggle is on, and turns off every other makeup object. UpdateIconState
 * then sets the child Image marker on the matching icon in makeupIconList and clears it on the
 * rest. The toggle's own value is read from toggle.isOn, not from the listener argument.
 */
using UnityEngine;
using UnityEngine.UI;

public class MakeupIcon : MonoBehaviour {


    /// <summary>
    /// Assigned by ManagerMakeup.InstantiateIcon from Makeup.no.
    /// </summary>
    public int makeupNo;
    public ManagerPlayer managerPlayer;
    private Toggle toggle;
	// Use this for initialization
	void Start () {
        toggle = this.transform.GetComponent<Toggle>();
         // The argument false is ignored; the state is taken from toggle.isOn.
         toggle.onValueChanged.AddListener(delegate {
             OnToggleValueChanged(false);//传递参数
         });
	}

    private void OnToggleValueChanged(bool arg0)
    {
        ChangeMakeup(makeupNo);
        UpdateIconState(makeupNo);
    }

    /// <summary>
    /// 切换妆容
    /// </summary>
    public void ChangeMakeup(int matchNo)
    {
        // Objects change only when some entry has this number; with duplicates, later matches turn
        // off earlier ones' objects.
        for (int i = 0; i < ManagerMakeup.makeupList.Count; i++)
        {
            if (ManagerMakeup.makeupList[i].no == matchNo)
            {
                for (int j = 0; j < managerPlayer.makeupGoList.Count; j++)
                {
                    // The comparison is with GameObject names, so each player makeup object must
                    // be named exactly like a resource value.
                    if (ManagerMakeup.makeupList[i].resource == managerPlayer.makeupGoList[j].name)
                    {
                        //开
                        if (toggle.isOn)
                        {
                            managerPlayer.makeupGoList[j].SetActive(true);

                        }
                        else
                        {
                           managerPlayer.makeupGoList[j].SetActive(false);

                        }

                    }
                    //关
                    else
                    {
                        managerPlayer.makeupGoList[j].SetActive(false);

                    }
                }
            }
        }
    }

    private void UpdateIconState(int matchNo)
    {
        for (int i = 0; i < ManagerMakeup.makeupList.Count; i++)
        {
            if (ManagerMakeup.makeupList[i].no == matchNo)
            {
                for (int j = 0; j < ManagerMakeup.makeupIconList.Count; j++)
                {
                    // Comparing with the sprite name assumes the sprite was loaded under the same
                    // name as the icon value.
                    if (ManagerMakeup.makeupList[i].icon == ManagerMakeup.makeupIconList[j].GetComponent<Image>().sprite.name)
                    {
                        if (toggle.isOn)
                        {
                            ManagerMakeup.makeupIconList[j].transform.FindChild("Image").gameObject.SetActive(true);
                        }
                        else
                        {
                            ManagerMakeup.makeupIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        ManagerMakeup.makeupIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
