/*
 * Shows the assigned scrollRect object when passed true and hides it when passed false.
 */
using UnityEngine;

public class ManagerScroll : MonoBehaviour {

	public GameObject scrollRect;


	void Start () {
	
	}

	void Update () {
	
	}

	public void isDisplayScroll(bool isOn){
		if (isOn) {
			scrollRect.SetActive(true);
		} else {
			scrollRect.SetActive(false);
		}
	}


}
