/*
 * Makes a cloned socks icon act as a toggle: on each change the player's socks object named like
 * the entry's resource is shown or hidden, and the marker on the matching icon is updated.
 * ManagerSocks sets socksNo when creating the icon; managerPlayer must be assigned before any
 * change.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds;

public class SocksIcon : MonoBehaviour {
    /// <summary>
    /// 服装编号
    /// </summary>
    public int socksNo;
    public ManagerPlayer managerPlayer;

    private Toggle toggle;

    void Start() {
        toggle = transform.GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(OnToggleValueChanged);

    }

    void OnToggleValueChanged(bool arg0) {
        ChangeSocks(socksNo);
        UpdateIconState(socksNo);
    }

    public void ChangeSocks(int matchNo) {
        for (int i = 0; i < ManagerSocks.socksList.Count; i++) {
            if (ManagerSocks.socksList[i].no == matchNo) {

                // Only the object named like the resource can be on, and only while the toggle is
                // on; all other socks objects are turned off, so turning the toggle off leaves no
                // socks shown.
                for (int j = 0; j < managerPlayer.socksGoList.Count; j++) {
                    if (ManagerSocks.socksList[i].resource == managerPlayer.socksGoList[j].name) {
                        if (toggle.isOn) {
                            managerPlayer.socksGoList[j].SetActive(true);
                        } else {
                            managerPlayer.socksGoList[j].SetActive(false);
                        }
                    } else {
                        managerPlayer.socksGoList[j].SetActive(false);
                    }
                }
            }
        }
    }
    void UpdateIconState(int matchNo) {
        for (int i = 0; i < ManagerSocks.socksList.Count; i++) {
            if (ManagerSocks.socksList[i].no == matchNo) {

                for (int j = 0; j < ManagerSocks.socksIconList.Count; j++) {
                    // The entry's icon string is compared with the sprite name; the child "Image"
                    // marker shows only on the match while the toggle is on.
                    if (ManagerSocks.socksList[i].icon == ManagerSocks.socksIconList[j].GetComponent<Image>().sprite.name) {
                        if (toggle.isOn) {
                            ManagerSocks.socksIconList[j].transform.FindChild("Image").gameObject.SetActive(true);
                        } else {
                            ManagerSocks.socksIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                        }
                    } else {
                        ManagerSocks.socksIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                    }
                }
            }
        }
    }

}
