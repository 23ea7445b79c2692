/*
 * Keeps an album of photo cells: each press of A clones the Button1 template into the grid and
 * files it in cells under a running counter, labelled with the current local time. A ManageCell on
 * a clone calls JudgeCell with its own button, which destroys every stored cell of that name and
 * drops its key. The Exit button hides this panel and shows the sibling Ui002 panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using System;

public class ManagePhoto : MonoBehaviour {
	//实例化图片管理器中的脚本类型
	private static ManagePhoto instance;
	//管理按钮
	//找到appUi下退回按钮
	Button ButtonQuit;
	//找到appUi下删除按钮
	Button ButtonDelete;
	//找到appUi下分享按钮
	Button ButtonShare;
	//找到拢mage下的button1组件
	Button ButtonPhoto;
	//找到图片上的Text组件
	Text itemText;
	//找到图片上的image组件
	Image itemImage;
	//找到越面图片的的image组件
	Image nowImage;
	//找到放大的图片
	Image BigPhoto;
	//找到图片管理器下的gridlayout组件
	GridLayoutGroup glg;
	//自定义的唯一标识符
	public  int id;
	//找到图片父物体
	Transform Photo;
	//找到章节选择面板
	Transform Ui002;
	//创建一个数量，每次添加一张图片就计数一次
	int Count ;
	//照片的名字
	string PhotoName;
	//创建一个容器，用来放找到的组件
    public  Dictionary<int,Button> cells = new Dictionary<int, Button>();

	// Use this for initialization
	void Start () {
		ButtonQuit = transform.FindChild ("Exit").GetComponent<Button> ();
		ButtonQuit.onClick.AddListener (OnClickButtonQuit);
		ButtonPhoto = transform.FindChild ("GameObject/Photo1/Button1").GetComponent<Button>();
		ButtonPhoto.onClick.AddListener (OnClickButtonPhoto);
		itemImage = transform.FindChild ("GameObject/Photo1/Button1/Image").GetComponent<Image>();
		Photo = transform.FindChild ("GameObject/Photo1").GetComponent<Transform>();
		BigPhoto = transform.FindChild ("Photo2/Image").GetComponent<Image>();
		glg = transform.FindChild ("GameObject/Photo1/Image").GetComponent<GridLayoutGroup >();
		Ui002 = transform.parent.FindChild ("Ui002").GetComponent<Transform>();
		for(int i=0;i<Count;i++)
		{
			var cell  = Instantiate (ButtonPhoto);
			cell.transform.SetParent(glg.transform);
			// SetParent keeps world scale by default, so the clone's scale is reset to one to fit
			// the grid.
			cell.transform.localScale = Vector3.one;
			cell.name += i;
			cells.Add (i,cell);
		}

	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.A))
		{
			AddCell ();
		}

	}
	//判断两张图片名字是否相同，删除两张重复的图片
	public void JudgeCell(Button button)
	{
		// Walks a copy of the keys, which have gaps once a cell is gone, so a destroyed cell can leave.
		foreach (int i in new List<int> (cells.Keys)) {
			if(cells[i].name == button.name)
			{
				button = cells[i];
				Debug.Log ("打印出找到的button的名字"+button.name);
				// Destroy takes effect at the end of the frame, while the key is removed at once.
				Destroy (button.gameObject);
				cells.Remove (i);
			}
		}
	}
	public void OnClickButtonQuit()
	{
		transform.gameObject.SetActive (false);
		Ui002.gameObject.SetActive (true);

	}
	public void OnClickButtonDelete()
	{
	}
	public void OnClickButtonShare()
	{

	}
	public void OnClickButtonPhoto()
	{
		Debug.Log("------");
	}
	//实例化序列生成图片的每一个cell
	public Button AddCell()
	{
		var cell = Instantiate (ButtonPhoto);
		cell.transform.SetParent(glg.transform);
		cell.transform.localScale = Vector3.one;
		// Instantiate already adds the "(Clone)" suffix, so with Count at 3 the name becomes
		// "Button1(Clone)3"; JudgeCell matches cells by this name.
		cell.name += Count;
		cells.Add (Count,cell);
		// Incremented only after the Add, so keys are never reused, even after JudgeCell removes
		// some and leaves gaps.
		Count++;
		itemText = cell.transform.Find ("Text").GetComponent<Text> ();
		//获取现在时间并打印
		PhotoName = DateTime.Now.ToLocalTime().ToString ();
		itemText.text = PhotoName;
		Debug.Log ("go的名字"+cell.name); 
		return cell;
	}
	//添加图片
	private void AddImage(Image nowImage)
	{
		// The new cell's Photo child takes the sprite of the given image.
		itemImage = AddCell ().transform.FindChild ("Photo").GetComponent<Image> ();
		itemImage.sprite = nowImage.sprite;
	}
}
