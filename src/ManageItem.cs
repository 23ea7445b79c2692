using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start and Update are empty, so this component does nothing at runtime.
/// </summary>
public class ManageItem : MonoBehaviour {
	//获得自己
	public static ManageItem instance;
	//id值
	public  int id;
	//找到自己的image
	Image selfimage;
	//找到自己Text的组件
	Text detetext;
	GameObject drag;
	//找到自己UI的位置信息
	RectTransform rect;
	//拿到自己被拖拽前元素的位置信息
	Transform oldcell;

	// Use this for initialization
	void  Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
