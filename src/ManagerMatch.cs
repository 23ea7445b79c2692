/*
 * Runs the outfit-matching screen. Start wires its buttons to handlers and caches sibling panels,
 * the player and monologue managers, and ten clothing ToggleGroups found by hierarchy path. The
 * task dialog shows the current chapter's lines from the monologue manager, and the Ok button
 * checks the player's active clothing before grading starts. Exit restores the monologue panels
 * and clears every selection. Popups open and close with DOTween scale tweens that ignore time
 * scale. Start must run before any handler or public method, since every reference is filled
 * there.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ManagerMatch : MonoBehaviour {

	//var
	private Text textTitle;
	private Button buttonExit;
	
	private Button buttonTask;
	/// <summary>
	/// The task dialog, its text and its two close buttons live under the sibling LayerDialog
	/// object, not under this one.
	/// </summary>
	private GameObject GoDialogTask;
	private Text textTask;
	private Button buttonDialogTask;
	private Button buttonDialogTaskClose;
	private GameObject layerDialog;

	private Button buttonOk;

	/// <summary>
	/// Set in Start to this screen's own GameObject; Ok hides it and Exit shows it again.
	/// </summary>
	private GameObject ui003;
	private GameObject GoBgMonolog,GoLayerMonolog;

	GameObject GoUi002;

	/// <summary>
	/// Warning popup shown when Ok finds no complete outfit.
	/// </summary>
	GameObject tip;
	Button buttonDialogTip;
	Button buttonDialogTipOk;

	ManagerPlayer managerPlayer;
	ManagerMonologue managerMonologue;

	/// <summary>
	/// toggleGroup holds the category tabs. Each numbered group holds one category's item icons, in
	/// the order Hair, Makeup, Coat, Shirt, Bottoms, Socks, Shoes, Hat, Necklace, Handheld.
	/// </summary>
	private ToggleGroup toggleGroup, 
		toggleGroupMatch01 ,toggleGroupMatch02 ,
		toggleGroupMatch03 ,toggleGroupMatch04 ,
		toggleGroupMatch05 ,toggleGroupMatch06 ,
		toggleGroupMatch07 ,toggleGroupMatch08 ,
		toggleGroupMatch09 ,toggleGroupMatch10 ;

	ControllerStart controllerStart;


	/// <summary>
	/// Resolves every reference by path from this transform or its parent. If a path is missing,
	/// FindChild returns null, so the following GetComponent call throws and the later lines do not
	/// run.
	/// </summary>
	void Start () {

		textTitle = transform.FindChild ("Title/Text").GetComponent<Text> ();
		buttonExit = transform.FindChild ("Exit").GetComponent<Button> ();
		buttonExit.onClick.AddListener(OnClickButtonExit);
		buttonTask = transform.FindChild ("Task").GetComponent<Button> ();
		buttonTask.onClick.AddListener (OnClickButtonTask);
		layerDialog=transform.parent.FindChild ("LayerDialog").gameObject;
		GoDialogTask = transform.parent.FindChild ("LayerDialog/DialogTask").gameObject;
		textTask=transform.parent.FindChild ("LayerDialog/DialogTask/Image/Text").GetComponent<Text>();
		// The dialog object is itself a button, so a click on its backdrop closes it just as the
		// close button does.
		buttonDialogTask=transform.parent.FindChild ("LayerDialog/DialogTask").GetComponent<Button>();
		buttonDialogTask.onClick.AddListener (CloseDialogTask);
		buttonDialogTaskClose=transform.parent.FindChild ("LayerDialog/DialogTask/Image/ButtonClose").GetComponent<Button>();
		buttonDialogTaskClose.onClick.AddListener (CloseDialogTask);

		buttonOk = transform.FindChild ("Button").GetComponent<Button> ();
		buttonOk.onClick.AddListener (OnClickButtonOk);

		GoBgMonolog=transform.parent.FindChild ("BgMonolog").gameObject;
		GoLayerMonolog=transform.parent.FindChild ("LayerMonolog").gameObject;
		ui003 = transform.gameObject;

		GoUi002=transform.parent.FindChild ("Ui002").gameObject;


		tip = transform.parent.FindChild ("LayerDialog/DialogTip").gameObject;
		// As with the task dialog, both the tip backdrop and its inner button close the tip.
		buttonDialogTip=transform.parent.FindChild ("LayerDialog/DialogTip").GetComponent<Button>();
		buttonDialogTip.onClick.AddListener (OnClickButtonTip);

		buttonDialogTipOk=transform.parent.FindChild ("LayerDialog/DialogTip/Image/Button").GetComponent<Button>();
		buttonDialogTipOk.onClick.AddListener (OnClickButtonTip);
		
		managerPlayer = transform.parent.FindChild ("Woman").GetComponent<ManagerPlayer> ();

		managerMonologue = transform.parent.FindChild ("Ui002").GetComponent<ManagerMonologue> ();

		toggleGroup = transform.FindChild("Border/Tips").GetComponent<ToggleGroup>();
		toggleGroupMatch01 = transform.FindChild("Border/Tips/Hair/ScrollRect/IconContainer").GetComponent<ToggleGroup>();
		toggleGroupMatch02 = transform.FindChild("Border/Tips/Makeup/ScrollRect/IconContainer").GetComponent<ToggleGroup>();
		
		toggleGroupMatch03 = transform.FindChild("Border/Tips/Coat/ScrollRect/IconContainer").GetComponent<ToggleGroup>();
		toggleGroupMatch04 = transform.FindChild("Border/Tips/Shirt/ScrollRect/IconContainer").GetComponent<ToggleGroup>();
		toggleGroupMatch05 = transform.FindChild("Border/Tips/Bottoms/ScrollRect/IconContainer").GetComponent<ToggleGroup>();
		
		toggleGroupMatch06 = transform.FindChild("Border/Tips/Socks/ScrollRect/IconContainer").GetComponent<ToggleGroup>();
		toggleGroupMatch07 = transform.FindChild("Border/Tips/Shoes/ScrollRect/IconContainer").GetComponent<ToggleGroup>();
	
		toggleGroupMatch08 = transform.FindChild("Border/Tips/Hat/ScrollRect/IconContainer").GetComponent<ToggleGroup>();
		toggleGroupMatch09 = transform.FindChild("Border/Tips/Necklace/ScrollRect/IconContainer").GetComponent<ToggleGroup>();
		toggleGroupMatch10 = transform.FindChild("Border/Tips/Handheld/ScrollRect/IconContainer").GetComponent<ToggleGroup>();

		controllerStart = transform.parent.FindChild ("Begin").GetComponent<ControllerStart> ();
	}

	/// <summary>
	/// Shrinks the tip to 0.1 scale over 0.1 s and then deactivates it. It keeps that scale, and
	/// OnClickButtonOk grows it from there next time.
	/// </summary>
	void OnClickButtonTip()
	{
		tip.transform.DOScale (new Vector3 (0.1f, 0.1f, 1f), 0.1f).SetUpdate (true)
			.SetEase (Ease.InBack).OnComplete (delegate {
				tip.SetActive (false);
			});
	}
	
	/// <summary>
	/// Returns to the monologue view: shows this screen, the monologue background and layer, the
	/// dialog layer and Ui002. It then clears all item selections and asks the player to reset its
	/// outfit.
	/// </summary>
	void OnClickButtonExit(){
	
		ui003.SetActive (true);
		
		GoBgMonolog.SetActive (true);
		GoLayerMonolog.SetActive (true);
		
		layerDialog.SetActive (true);

		GoUi002.SetActive (true);

		ClearSelectedState ();

		managerPlayer.ResetMatch ();
	}

	/// <summary>
	/// Chapters 1 to 9 map to levelList index chapter minus one, so chapter 3 shows
	/// levelList[2].name. Any other value leaves the title unchanged.
	/// </summary>
	public void SetTitle(int selectedChapter)
	{
		if (selectedChapter == 1) {
			textTitle.text=controllerStart.levelList[0].name;
		}else if (selectedChapter == 2) {
			textTitle.text=controllerStart.levelList[1].name;
		}else if (selectedChapter == 3) {
			textTitle.text=controllerStart.levelList[2].name;
		}else if (selectedChapter == 4) {
			textTitle.text=controllerStart.levelList[3].name;
		}else if (selectedChapter == 5) {
			textTitle.text=controllerStart.levelList[4].name;
		}else if (selectedChapter == 6) {
			textTitle.text=controllerStart.levelList[5].name;
		}else if (selectedChapter == 7) {
			textTitle.text=controllerStart.levelList[6].name;
		}else if (selectedChapter == 8) {
			textTitle.text=controllerStart.levelList[7].name;
		}else if (selectedChapter == 9) {
			textTitle.text=controllerStart.levelList[8].name;
		}

	}

	/// <summary>
	/// Activates the dialog and fills its text, then snaps it to 0.1 scale and grows it to full
	/// size over 0.25 s with an overshoot ease.
	/// </summary>
	void OnClickButtonTask(){

		GoDialogTask.SetActive (true);

		SetTaskContent ();

		GoDialogTask.transform.localScale = new Vector3(0.1f,0.1f,1f);
		GoDialogTask.transform.DOScale (new Vector3(1f,1f,1f), 0.25f).SetUpdate (true)
			.SetEase (Ease.OutBack);

	}

	/// <summary>
	/// Builds the task text from the monologue manager's list for its selected chapter. Entries are
	/// joined with a blank line and none follows the last, so entries "A" and "B" give "A\n\nB". An
	/// empty list, or a chapter outside 1 to 9, leaves the text empty.
	/// </summary>
	void SetTaskContent(){
		
		// Cleared first because every branch appends with +=.
		textTask.text = string.Empty;
		
		if (managerMonologue.selectedChapter == 1) {
			for (int i = 0; i < managerMonologue.list01.Count; i++) {
				if(i!=(managerMonologue.list01.Count-1 ))
				{
					textTask.text +=managerMonologue.list01[i]+"\n\n";
				}
				else
				{
					textTask.text +=managerMonologue.list01[i];
				}
			}
		}
		
		else if (managerMonologue.selectedChapter == 2) {
			for (int i = 0; i < managerMonologue.list02.Count; i++) {
				if(i!=(managerMonologue.list02.Count-1 ))
				{
					textTask.text +=managerMonologue.list02[i]+"\n\n";
				}
				else
				{
					textTask.text +=managerMonologue.list02[i];
				}
			}
		}
		
		else if (managerMonologue.selectedChapter == 3) {
			for (int i = 0; i < managerMonologue.list03.Count; i++) {
				if(i!=(managerMonologue.list03.Count-1 ))
				{
					textTask.text +=managerMonologue.list03[i]+"\n\n";
				}
				else
				{
					textTask.text +=managerMonologue.list03[i];
				}
			}
		}
		
		else if (managerMonologue.selectedChapter == 4) {
			for (int i = 0; i < managerMonologue.list04.Count; i++) {
				if(i!=(managerMonologue.list04.Count-1 ))
				{
					textTask.text +=managerMonologue.list04[i]+"\n\n";
				}
				else
				{
					textTask.text +=managerMonologue.list04[i];
				}
			}
		} 
		
		else if (managerMonologue.selectedChapter == 5) {
			for (int i = 0; i < managerMonologue.list05.Count; i++) {
				if(i!=(managerMonologue.list05.Count-1 ))
				{
					textTask.text +=managerMonologue.list05[i]+"\n\n";
				}
				else
				{
					textTask.text +=managerMonologue.list05[i];
				}
			}
		} 
		
		else if (managerMonologue.selectedChapter == 6) {
			for (int i = 0; i < managerMonologue.list06.Count; i++) {
				if(i!=(managerMonologue.list06.Count-1 ))
				{
					textTask.text +=managerMonologue.list06[i]+"\n\n";
				}
				else
				{
					textTask.text +=managerMonologue.list06[i];
				}
			}
		} 
		
		else if (managerMonologue.selectedChapter == 7) {
			for (int i = 0; i < managerMonologue.list07.Count; i++) {
				if(i!=(managerMonologue.list07.Count-1 ))
				{
					textTask.text +=managerMonologue.list07[i]+"\n\n";
				}
				else
				{
					textTask.text +=managerMonologue.list07[i];
				}
			}
		}
		
		else if (managerMonologue.selectedChapter == 8) {
			for (int i = 0; i < managerMonologue.list08.Count; i++) {
				if(i!=(managerMonologue.list08.Count-1 ))
				{
					textTask.text +=managerMonologue.list08[i]+"\n\n";
				}
				else
				{
					textTask.text +=managerMonologue.list08[i];
				}
			}
		} 
		
		else if (managerMonologue.selectedChapter == 9) {
			for (int i = 0; i < managerMonologue.list09.Count; i++) {
				if(i!=(managerMonologue.list09.Count-1 ))
				{
					textTask.text +=managerMonologue.list09[i]+"\n\n";
				}
				else
				{
					textTask.text +=managerMonologue.list09[i];
				}
			}
		}

	}

	/// <summary>
	/// Deactivates the dialog only in the tween callback, so it stays visible through the 0.15 s
	/// shrink.
	/// </summary>
	void CloseDialogTask(){

		GoDialogTask.transform.DOScale (new Vector3(0.1f,0.1f,1f), 0.15f).SetUpdate (true)
			.SetEase (Ease.InBack).OnComplete (delegate {
				GoDialogTask.SetActive (false);
			});
		
	}

	/// <summary>
	/// Grading needs at least one active shirt or coat together with at least one active bottoms
	/// object. The brace-less if wraps the inner loop, so the bottoms list is scanned once for each
	/// active top.
	/// </summary>
	void OnClickButtonOk(){
		bool isShirtAndBottoms=false;
		for(int i=0;i<managerPlayer.shirtGoList.Count;i++)
		{
			if(managerPlayer.shirtGoList[i].activeSelf)
			
			for(int j=0;j<managerPlayer.bottomsGoList.Count;j++)
			{
				if(managerPlayer.bottomsGoList[j]. activeSelf)
				isShirtAndBottoms=true;
			}
		}

		// Same test, with coats in place of shirts.
		bool isCoatAndBottoms=false;
		for(int i=0;i<managerPlayer.coatGoList.Count;i++)
		{
			if(managerPlayer.coatGoList[i].activeSelf)
			
			for(int j=0;j<managerPlayer.bottomsGoList.Count;j++)
			{
				if(managerPlayer.bottomsGoList[j]. activeSelf)
					isCoatAndBottoms=true;
			}
		}


		if(isShirtAndBottoms || isCoatAndBottoms )
		{

		// Hides this screen after the shrink finishes and restores full scale, so the next
		// SetActive(true) shows it at normal size. The dialog layer is hidden and grading starts
		// at once, without waiting for the tween.
		ui003.transform.DOScale (new Vector3(0.1f,0.1f,1f), 0.1f).SetUpdate (true)
				.SetEase (Ease.InBack).OnComplete (delegate {
					ui003.SetActive (false);
					ui003.transform.localScale=new Vector3(1f,1f,1f);
			});
		
		layerDialog.SetActive (false);

		managerPlayer.StartGrade ();

		}
		else{
			
			// Otherwise the warning tip grows to full scale from the size its close left it at,
			// and this screen stays open.
			tip.SetActive (true);
			tip.transform.DOScale (new Vector3(1f,1f,1f), 0.25f).SetUpdate (true)
				.SetEase (Ease.OutBack);
		}
	}

	/// <summary>
	/// Clears every item selection, then the category tabs. Toggles register with their ToggleGroup
	/// only while enabled, so each ScrollRect is briefly activated for SetAllTogglesOff to reach
	/// its icons. Every ScrollRect ends up inactive, whatever its earlier state.
	/// </summary>
	public void ClearSelectedState(){

		transform.FindChild ("Border/Tips/Hair/ScrollRect").gameObject.SetActive (true);
		toggleGroupMatch01.SetAllTogglesOff ();
		transform.FindChild ("Border/Tips/Hair/ScrollRect").gameObject.SetActive (false);

		transform.FindChild ("Border/Tips/Makeup/ScrollRect").gameObject.SetActive (true);
		toggleGroupMatch02.SetAllTogglesOff ();
		transform.FindChild ("Border/Tips/Makeup/ScrollRect").gameObject.SetActive (false);

		transform.FindChild ("Border/Tips/Coat/ScrollRect").gameObject.SetActive (true);
		toggleGroupMatch03.SetAllTogglesOff ();
		transform.FindChild ("Border/Tips/Coat/ScrollRect").gameObject.SetActive (false);

		transform.FindChild ("Border/Tips/Shirt/ScrollRect").gameObject.SetActive (true);
		toggleGroupMatch04.SetAllTogglesOff ();
		transform.FindChild ("Border/Tips/Shirt/ScrollRect").gameObject.SetActive (false);

		transform.FindChild ("Border/Tips/Bottoms/ScrollRect").gameObject.SetActive (true);
		toggleGroupMatch05.SetAllTogglesOff ();
		transform.FindChild ("Border/Tips/Bottoms/ScrollRect").gameObject.SetActive (false);

		transform.FindChild ("Border/Tips/Socks/ScrollRect").gameObject.SetActive (true);
		toggleGroupMatch06.SetAllTogglesOff ();
		transform.FindChild ("Border/Tips/Socks/ScrollRect").gameObject.SetActive (false);

		transform.FindChild ("Border/Tips/Shoes/ScrollRect").gameObject.SetActive (true);
		toggleGroupMatch07.SetAllTogglesOff ();
		transform.FindChild ("Border/Tips/Shoes/ScrollRect").gameObject.SetActive (false);
		
		transform.FindChild ("Border/Tips/Hat/ScrollRect").gameObject.SetActive (true);
		toggleGroupMatch08.SetAllTogglesOff ();
		transform.FindChild ("Border/Tips/Hat/ScrollRect").gameObject.SetActive (false);

		transform.FindChild ("Border/Tips/Necklace/ScrollRect").gameObject.SetActive (true);
		toggleGroupMatch09.SetAllTogglesOff ();
		transform.FindChild ("Border/Tips/Necklace/ScrollRect").gameObject.SetActive (false);

		transform.FindChild ("Border/Tips/Handheld/ScrollRect").gameObject.SetActive (true);
		toggleGroupMatch10.SetAllTogglesOff ();
		transform.FindChild ("Border/Tips/Handheld/ScrollRect").gameObject.SetActive (false);

		toggleGroup.SetAllTogglesOff ();
	}

}
