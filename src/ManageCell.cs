using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using LitJson;
using System.Xml.Serialization;
public class ManageCell : MonoBehaviour {
	//找到自己图片
	Image selfImage;
	//找到自己的按钮组件
	Button ButtonSelf;
	//找到放大图片
	Image Photo2;
	//找到放大图片的Image组件
	Image Photo2Image;
	//找到放大图片上的删除按钮
	Button deleteButton;
	//实例化一个Managephotor脚本类型的对象
	ManagePhoto managePhoto;
	// Use this for initialization
	void Start () {
		selfImage = transform.FindChild ("Photo").GetComponent<Image> ();
		ButtonSelf = transform.GetComponent<Button> ();
		ButtonSelf.onClick.AddListener (OnClickButton);	
		// Must reach the object holding Photo2 and ManagePhoto; regrouping the grid breaks these
		// lookups.
		Photo2 = transform.parent.parent.parent.parent.FindChild ("Photo2").GetComponent<Image> ();
		Photo2Image = transform.parent.parent.parent.parent.FindChild ("Photo2/Image").GetComponent<Image> ();
		deleteButton = transform.parent.parent.parent.parent.FindChild ("Photo2/Delete").GetComponent<Button> ();
		// Each cell adds its own listener to this one shared button.
		deleteButton.onClick.AddListener (OnClickdeleteButton);
		managePhoto = transform.parent.parent.parent.parent.GetComponent<ManagePhoto> ();
	
	}
	
	//放大图片
	public void OnClickButton()
	{
		Photo2.gameObject.SetActive (true);
		// Copy the sprite before destroying; Destroy takes effect at frame end.
		Photo2Image.sprite = selfImage.sprite;
		DestroySelf ();
	}
	//隐藏图片
	public void OnClickdeleteButton()
	{
		Photo2.gameObject.SetActive (false);
	}
	//摧毁自己
	public void DestroySelf()
	{
			// ButtonSelf is on this object, so the whole cell, this script included, goes, and it
			// leaves the album's cells too.
			managePhoto.JudgeCell (ButtonSelf);
	}

}
