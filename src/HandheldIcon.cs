/*
 * Drives one handheld icon's toggle. When the toggle changes, it shows the player's handheld
 * object whose name equals the chosen item's resource, hides the others, and then marks only the
 * matching icon in the shared icon list. Both steps look the item up by handheldNo in
 * ManagerHandheld.handheldList and read toggle.isOn, so that list and handheldIconList must be
 * filled first. After the objects are switched, the player's hand object is hidden whenever any
 * handheld object is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandheldIcon : MonoBehaviour {


    /// <summary>
    /// Item number that ManagerHandheld.InstantiateIcon writes onto each clone; it is compared with
    /// each Handheld.no.
    /// </summary>
    public int handheldNo;
    /// <summary>
    /// The managers do not assign this field, so it must already hold a value on the cloned
    /// template or be set in the inspector.
    /// </summary>
    public ManagerPlayer managerPlayer;
    private Toggle toggle;
    // Use this for initialization
    void Start () {
        toggle = this.transform.GetComponent<Toggle>();
         // The listener ignores the new value and passes false; both steps read toggle.isOn
         // instead, which already holds the state after the change.
         toggle.onValueChanged.AddListener(delegate {
             OnToggleValueChanged(false);//传递参数
         });
	}

    private void OnToggleValueChanged(bool arg0)
    {
        ChangeHandheld(handheldNo);
        UpdateIconState(handheldNo);
    }

    /// <summary>
    /// 切换道具
    /// </summary>
    public void ChangeHandheld(int matchNo)
    {
        // If two items share a number, the inner loop runs once for each, and the later pass turns
        // off the earlier item's object.
        for (int i = 0; i < ManagerHandheld.handheldList.Count; i++)
        {
            if (ManagerHandheld.handheldList[i].no == matchNo)
            {
                for (int j = 0; j < managerPlayer.handheldGoList.Count; j++)
                {
                    // Only an object whose name equals the resource follows the toggle; every
                    // other handheld object in the list is turned off.
                    if (ManagerHandheld.handheldList[i].resource == managerPlayer.handheldGoList[j].name)
                    {
                        //开
                        if (toggle.isOn)
                        {
                            managerPlayer.handheldGoList[j].SetActive(true);

                        }
                        else
                        {
                           managerPlayer.handheldGoList[j].SetActive(false);

                        }

                    }
                    //关
                    else
                    {
                        managerPlayer.handheldGoList[j].SetActive(false);

                    }
                }
            }
        }
        // Example: if the toggle switched the only active item off, no object is active,
        // isHideHand stays false, and the hand is shown again.
        bool isHideHand = false;
        for (int i = 0; i < managerPlayer.handheldGoList.Count; i++)
        {
            if (managerPlayer.handheldGoList[i].activeSelf)
            {
                isHideHand = true;
            }
        }
        if (isHideHand)
        {
            managerPlayer.hand.SetActive(false);

        }
        else {
            managerPlayer.hand.SetActive(true);
        }
    }


    /// <summary>
    /// Moves the selection marker (the child named Image) onto the icon of the chosen item, or
    /// removes it when the toggle is off.
    /// </summary>
    private void UpdateIconState(int matchNo)
    {
        for (int i = 0; i < ManagerHandheld.handheldList.Count; i++)
        {
            if (ManagerHandheld.handheldList[i].no == matchNo)
            {
                for (int j = 0; j < ManagerHandheld.handheldIconList.Count; j++)
                {
                    // This relies on each icon's sprite name equalling the icon value used in its
                    // Resources path, so every icon in the list needs a sprite.
                    if (ManagerHandheld.handheldList[i].icon == ManagerHandheld.handheldIconList[j].GetComponent<Image>().sprite.name)
                    {
                        if (toggle.isOn)
                        {
                            ManagerHandheld.handheldIconList[j].transform.FindChild("Image").gameObject.SetActive(true);
                        }
                        else
                        {
                            ManagerHandheld.handheldIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        ManagerHandheld.handheldIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
