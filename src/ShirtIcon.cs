/*
 * Makes a cloned shirt icon act as a toggle: on each change the matching shirt object on the
 * player is shown or hidden and the icon markers are updated. ManagerShirt sets shirtNo when
 * creating the icon, and managerPlayer must be assigned before any change. Afterwards pajamas are
 * shown, with bra and briefs hidden, only when no coat, shirt or bottoms object is active.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Shirt;

public class ShirtIcon : MonoBehaviour {

    /// <summary>
    /// 服装编号
    /// </summary>
    public int shirtNo;
    public ManagerPlayer managerPlayer;

    private Toggle toggle;

    void Start() {
        toggle = transform.GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(OnToggleValueChanged);

    }

    /// <summary>
    /// The argument is ignored; both steps read toggle.isOn, which holds the same value.
    /// </summary>
    void OnToggleValueChanged(bool arg0) {
        ChangeShirt(shirtNo);
        UpdateIconState(shirtNo);
    }

    public void ChangeShirt(int matchNo) {

        for (int i = 0; i < ManagerShirt.shirtList.Count; i++) {
            if (ManagerShirt.shirtList[i].no == matchNo) {

                // Every other shirt object is turned off, so at most one stays on per pass; if two
                // entries share the number, the later pass turns off what the earlier one turned
                // on.
                for (int j = 0; j < managerPlayer.shirtGoList.Count; j++) {
                    if (ManagerShirt.shirtList[i].resource == managerPlayer.shirtGoList[j].name) {
                        if (toggle.isOn) {
                            managerPlayer.shirtGoList[j].SetActive(true);
                        } else {
                            managerPlayer.shirtGoList[j].SetActive(false);
                        }
                    } else {
                        managerPlayer.shirtGoList[j].SetActive(false);
                    }
                }
            }
        }
        // Example: turning off the only worn shirt with no coat or bottoms active leaves this
        // true, so pajamas appear; any one active object in the three lists makes it false.
        bool isPajamas = true;
        for (int i = 0; i < managerPlayer.coatGoList.Count; i++) {
            if (managerPlayer.coatGoList[i].activeSelf) {
                isPajamas = false;
            }
        }
        for (int i = 0; i < managerPlayer.shirtGoList.Count; i++) {
            if (managerPlayer.shirtGoList[i].activeSelf) {
                isPajamas = false;
            }
        }
        for (int i = 0; i < managerPlayer.bottomsGoList.Count; i++) {
            if (managerPlayer.bottomsGoList[i].activeSelf) {
                isPajamas = false;
            }
        }
        if (isPajamas) {
            managerPlayer.bra.SetActive(false);
            managerPlayer.briefs.SetActive(false);
            managerPlayer.pajamas.SetActive(true);
        } else {
            managerPlayer.bra.SetActive(true);
            managerPlayer.briefs.SetActive(true);
            managerPlayer.pajamas.SetActive(false);
        }
    }
    void UpdateIconState(int matchNo) {
        for (int i = 0; i < ManagerShirt.shirtList.Count; i++) {
            if (ManagerShirt.shirtList[i].no == matchNo) {

                for (int j = 0; j < ManagerShirt.shirtIconList.Count; j++) {
                    // Icons are matched by the entry's icon string against the sprite name; the
                    // child "Image" is the marker, shown only on the matching icon while the
                    // toggle is on.
                    if (ManagerShirt.shirtList[i].icon == ManagerShirt.shirtIconList[j].GetComponent<Image>().sprite.name) {
                        if (toggle.isOn) {
                            ManagerShirt.shirtIconList[j].transform.FindChild("Image").gameObject.SetActive(true);
                        } else {
                            ManagerShirt.shirtIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                        }
                    } else {
                        ManagerShirt.shirtIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                    }
                }
            }
        }
    }

}
