/*
 * Makes a cloned shoes icon act as a toggle: on each change the player's shoes object named like
 * the entry's resource is shown or hidden, and the marker on the matching icon is updated.
 * ManagerShoes sets shoesNo when creating the icon; managerPlayer must be assigned before any
 * change.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds;

public class ShoesIcon : MonoBehaviour {

    /// <summary>
    /// 服装编号
    /// </summary>
    public int shoesNo;
    public ManagerPlayer managerPlayer;

    private Toggle toggle;

    void Start() {
        toggle = transform.GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(OnToggleValueChanged);

    }

    void OnToggleValueChanged(bool arg0) {
        ChangeShoes(shoesNo);
        UpdateIconState(shoesNo);
    }

    public void ChangeShoes(int matchNo) {
        for (int i = 0; i < ManagerShoes.shoesList.Count; i++) {
            if (ManagerShoes.shoesList[i].no == matchNo) {

                // Only the object named like the resource can be on, and only while the toggle is
                // on; all other shoes objects are turned off, so turning the toggle off leaves no
                // shoes shown.
                for (int j = 0; j < managerPlayer.shoesGoList.Count; j++) {
                    if (ManagerShoes.shoesList[i].resource == managerPlayer.shoesGoList[j].name) {
                        if (toggle.isOn) {
                            managerPlayer.shoesGoList[j].SetActive(true);
                        } else {
                            managerPlayer.shoesGoList[j].SetActive(false);
                        }
                    } else {
                        managerPlayer.shoesGoList[j].SetActive(false);
                    }
                }
            }
        }
    }
    void UpdateIconState(int matchNo) {
        for (int i = 0; i < ManagerShoes.shoesList.Count; i++) {
            if (ManagerShoes.shoesList[i].no == matchNo) {

                for (int j = 0; j < ManagerShoes.shoesIconList.Count; j++) {
                    // The entry's icon string is compared with the sprite name; the child "Image"
                    // marker shows only on the match while the toggle is on.
                    if (ManagerShoes.shoesList[i].icon == ManagerShoes.shoesIconList[j].GetComponent<Image>().sprite.name) {
                        if (toggle.isOn) {
                            ManagerShoes.shoesIconList[j].transform.FindChild("Image").gameObject.SetActive(true);
                        } else {
                            ManagerShoes.shoesIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                        }
                    } else {
                        ManagerShoes.shoesIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                    }
                }
            }
        }
    }

}
