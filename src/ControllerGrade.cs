/*
 * Runs the end-of-level grade screen. PlayStarAnim plays a Spine animation chosen by star count
 * and records the count into ManagerMonologue for the chapter in its selectedChapter. When the
 * animation raises its "stop" event, the matching handler pops in either the no or the ok button,
 * along with an ad button. The no button leads to ReturnMonolog, which restarts the chapter's
 * first monologue line, and the ok button leads to ReturnCatalog, which reopens the sibling layers
 * and resets match state. Start must run first, because every other method uses the references it
 * caches.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using UnityEngine.UI;
using DG.Tweening;

public class ControllerGrade : MonoBehaviour {

	/// <summary>
	/// Spine graphic under "Button/Start" whose AnimationState plays the "start0" to "start3"
	/// clips.
	/// </summary>
	private SkeletonGraphic skeletonGraphic;

	/// <summary>
	/// The same objects as buttonNo and buttonOk, kept as GameObjects so they can be toggled and
	/// scaled without going through the Button component.
	/// </summary>
	private GameObject GobuttonNo;
	private GameObject GobuttonOk;

	private Button buttonNo;
	private Button buttonOk;

	/// <summary>
	/// These two sit under "Button_1", a different group from the no/ok pair under "Button", even
	/// though their child names match.
	/// </summary>
	private Button tipBtn;
	private Button lotteryBtn;

	/// <summary>
	/// Siblings of this object, found through transform.parent, which both return paths switch back
	/// on.
	/// </summary>
	private GameObject ui003;
	private GameObject bgMonolog;
	private GameObject layerMonolog;
	private GameObject layerDialog;

	private Text txtMonolog;
	private ManagerMonologue managerMonologue;
	private TypewriterEffect typewriterEffect;

	private GameObject ui002;

	private ManagerMatch managerMatch;
	private ManagerPlayer managerPlayer;


	private Image imageMap;
	/// <summary>
	/// Holds the last resource path built by SetMap, in the form "Map/" plus a level's map name.
	/// </summary>
	private string mapPath;

	/// <summary>
	/// Source of levelList, which SetMap indexes as selectedChapter minus one.
	/// </summary>
	private ControllerStart controllerStart;

	/// <summary>
	/// Every lookup is by hierarchy path, so a renamed or moved child makes the FindChild or
	/// GetComponent result null and breaks later calls.
	/// </summary>
	void Start () {
		skeletonGraphic = transform.FindChild ("Button/Start").GetComponent<SkeletonGraphic> ();

		GobuttonNo = transform.FindChild ("Button/Button_no").gameObject;
		GobuttonOk = transform.FindChild ("Button/Button_ok").gameObject;

		buttonNo = transform.FindChild ("Button/Button_no").GetComponent<Button> ();
		buttonNo.onClick.AddListener (ReturnMonolog);

		buttonOk = transform.FindChild ("Button/Button_ok").GetComponent<Button> ();
		buttonOk.onClick.AddListener (ReturnCatalog);


		tipBtn = transform.FindChild ("Button_1/Button_no").GetComponent<Button> ();
		tipBtn.onClick.AddListener (OnClickTipBtn);

		lotteryBtn = transform.FindChild ("Button_1/Button_ok").GetComponent<Button> ();
		lotteryBtn.onClick.AddListener (OnClickLotteryBtn);


		ui003 = transform.parent.FindChild ("Ui003").gameObject;
		bgMonolog = transform.parent.FindChild ("BgMonolog").gameObject;
		layerMonolog = transform.parent.FindChild ("LayerMonolog").gameObject;
		layerDialog = transform.parent.FindChild ("LayerDialog").gameObject;

		txtMonolog = transform.parent.FindChild ("LayerMonolog/Image/Text").GetComponent<Text> ();
		managerMonologue = transform.parent.FindChild ("Ui002").GetComponent<ManagerMonologue> ();
		typewriterEffect = transform.parent.FindChild ("LayerMonolog/Image/Text").GetComponent<TypewriterEffect> ();

		ui002 = transform.parent.FindChild ("Ui002").gameObject;
		managerMatch = transform.parent.FindChild ("Ui003").GetComponent<ManagerMatch> ();
		managerPlayer = transform.parent.FindChild ("Woman").GetComponent<ManagerPlayer> ();

		imageMap = transform.FindChild ("ImageMap").GetComponent<Image> ();

		controllerStart = transform.parent.FindChild ("Begin").GetComponent<ControllerStart> ();
	}

	/// <summary>
	/// Hides itself before calling PlayAd with 1, so the player cannot trigger it again until a
	/// stop event shows it.
	/// </summary>
	void OnClickTipBtn () {
		tipBtn.transform.gameObject.SetActive (false);
		YoMobManager._instance.PlayAd (1);
	}


	/// <summary>
	/// Same pattern as the tip button, but it passes 2 to PlayAd.
	/// </summary>
	void OnClickLotteryBtn () {
		lotteryBtn.transform.gameObject.SetActive (false);
		YoMobManager._instance.PlayAd (2);
	}

	/// <summary>
	/// Hides all four buttons, the same set ReturnMonolog hides first.
	/// </summary>
	public void HideButton () {
		GobuttonNo.SetActive (false);
		GobuttonOk.SetActive (false);

		tipBtn.gameObject.SetActive (false);
		lotteryBtn.gameObject.SetActive (false);
	}


	/// <summary>
	/// Maps chapter N to levelList[N-1]. For example, chapter 3 reads levelList[2].map, and a map
	/// value of "forest" loads "Map/forest" as a Sprite from Resources. A missing asset assigns
	/// null, and a chapter outside 1 to 9 leaves the sprite unchanged.
	/// </summary>
	public void SetMap () {
		if (managerMonologue.selectedChapter == 1) {
			mapPath = "Map/" + controllerStart.levelList[0].map;
			imageMap.sprite = Resources.Load (mapPath, typeof (Sprite)) as Sprite;

		} else if (managerMonologue.selectedChapter == 2) {
			mapPath = "Map/" + controllerStart.levelList[1].map;
			imageMap.sprite = Resources.Load (mapPath, typeof (Sprite)) as Sprite;

		} else if (managerMonologue.selectedChapter == 3) {
			mapPath = "Map/" + controllerStart.levelList[2].map;
			imageMap.sprite = Resources.Load (mapPath, typeof (Sprite)) as Sprite;

		} else if (managerMonologue.selectedChapter == 4) {
			mapPath = "Map/" + controllerStart.levelList[3].map;
			imageMap.sprite = Resources.Load (mapPath, typeof (Sprite)) as Sprite;

		} else if (managerMonologue.selectedChapter == 5) {
			mapPath = "Map/" + controllerStart.levelList[4].map;
			imageMap.sprite = Resources.Load (mapPath, typeof (Sprite)) as Sprite;

		} else if (managerMonologue.selectedChapter == 6) {
			mapPath = "Map/" + controllerStart.levelList[5].map;
			imageMap.sprite = Resources.Load (mapPath, typeof (Sprite)) as Sprite;

		} else if (managerMonologue.selectedChapter == 7) {
			mapPath = "Map/" + controllerStart.levelList[6].map;
			imageMap.sprite = Resources.Load (mapPath, typeof (Sprite)) as Sprite;

		} else if (managerMonologue.selectedChapter == 8) {
			mapPath = "Map/" + controllerStart.levelList[7].map;
			imageMap.sprite = Resources.Load (mapPath, typeof (Sprite)) as Sprite;

		} else if (managerMonologue.selectedChapter == 9) {
			mapPath = "Map/" + controllerStart.levelList[8].map;
			imageMap.sprite = Resources.Load (mapPath, typeof (Sprite)) as Sprite;
		}	
	}


	/// <summary>
	/// Unlike ReturnMonolog, this leaves the grade buttons as they are and also reactivates ui002
	/// before clearing the match selection and resetting the player.
	/// </summary>
	void ReturnCatalog () {
		ui003.SetActive (true);
		bgMonolog.SetActive (true);
		layerMonolog.SetActive (true);
		layerDialog.SetActive (true);

		ui002.SetActive (true);

		managerMatch.ClearSelectedState();
		managerPlayer.ResetMatch ();
	}

	void ReturnMonolog () {
		GobuttonNo.SetActive (false);
		GobuttonOk.SetActive (false);
		tipBtn.gameObject.SetActive (false);
		lotteryBtn.gameObject.SetActive (false);

		ui003.SetActive (true);
		bgMonolog.SetActive (true);
		layerMonolog.SetActive (true);
		layerDialog.SetActive (true);

		// Shows element 0 of the chapter's list, list01 to list09, and a chapter outside 1 to 9
		// leaves the previous text in place.
		if (managerMonologue.selectedChapter == 1) {
			txtMonolog.text = managerMonologue.list01 [0];

		} else if (managerMonologue.selectedChapter == 2) {
			txtMonolog.text = managerMonologue.list02 [0];

		} else if (managerMonologue.selectedChapter == 3) {
			txtMonolog.text = managerMonologue.list03 [0];

		} else if (managerMonologue.selectedChapter == 4) {
			txtMonolog.text = managerMonologue.list04 [0];

		} else if (managerMonologue.selectedChapter == 5) {
			txtMonolog.text = managerMonologue.list05 [0];

		} else if (managerMonologue.selectedChapter == 6) {
			txtMonolog.text = managerMonologue.list06 [0];

		} else if (managerMonologue.selectedChapter == 7) {
			txtMonolog.text = managerMonologue.list07[0];

		} else if (managerMonologue.selectedChapter == 8) {
			txtMonolog.text = managerMonologue.list08[0];

		} else if (managerMonologue.selectedChapter == 9) {
			txtMonolog.text = managerMonologue.list09[0];
		}

		// txtMonolog.text is already set here, so textValue receives the same line. isFinish is
		// set to false after the other fields, which leaves the effect marked as not finished.
		typewriterEffect.isActive = true;
		typewriterEffect.textValue = txtMonolog.text;
		typewriterEffect.text = txtMonolog;
		typewriterEffect.isFinish = false;
	}


	/// <summary>
	/// Counts 1 and 2 share the same handler, while 0 and 3 have their own. Any other count plays
	/// nothing, but UpdateStarState still stores it.
	/// </summary>
	public void PlayStarAnim (int starCount) {
		if (starCount == 0) {
			TrackEntry entry = skeletonGraphic.AnimationState.SetAnimation (0, "start0", false);
			entry.Event += TrackEntry_Event;

		} else if (starCount == 1) {
			TrackEntry entry = skeletonGraphic.AnimationState.SetAnimation (0, "start1", false);
			entry.Event += TrackEntry_Event02;

		} else if (starCount == 2) {
			TrackEntry entry = skeletonGraphic.AnimationState.SetAnimation (0, "start2", false);
			entry.Event += TrackEntry_Event02;

		} else if (starCount == 3) {
			TrackEntry entry = skeletonGraphic.AnimationState.SetAnimation (0, "start3", false);
			entry.Event += TrackEntry_Event03;
		}

		UpdateStarState (starCount);
	}


	/// <summary>
	/// Zero-star outcome, which offers only the no button plus the tip button. Both pop from scale
	/// 0.1 to 1 over 0.15 seconds with an OutBack ease.
	/// </summary>
	private void TrackEntry_Event(Spine.AnimationState state, int trackIndex, Spine.Event e) {
		if (e.Data.Name == "stop") {
			GobuttonNo.SetActive (true);
			GobuttonOk.SetActive (false);

			GobuttonNo.transform.localScale = new Vector3 (0.1f, 0.1f, 1f);
			// SetUpdate(true) makes this tween ignore Time.timeScale. The tip button tween below
			// lacks it, so that one does not advance while timeScale is 0.
			GobuttonNo.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.15f).SetUpdate(true).SetEase (Ease.OutBack);


			tipBtn.gameObject.SetActive (true);
			lotteryBtn.gameObject.SetActive (false);

			tipBtn.gameObject.transform.localScale = new Vector3 (0.1f, 0.1f, 1f);
			tipBtn.gameObject.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.15f).SetEase (Ease.OutBack);
		}
	}

	/// <summary>
	/// One- or two-star outcome, which offers the ok button instead of the no button, with the tip
	/// button still shown.
	/// </summary>
	private void TrackEntry_Event02(Spine.AnimationState state, int trackIndex, Spine.Event e) {
		if (e.Data.Name == "stop") {
			GobuttonNo.SetActive (false);
			GobuttonOk.SetActive (true);

			GobuttonOk.transform.localScale = new Vector3 (0.1f, 0.1f, 1f);
			GobuttonOk.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.15f).SetUpdate(true).SetEase (Ease.OutBack);


			tipBtn.gameObject.SetActive (true);
			lotteryBtn.gameObject.SetActive (false);

			tipBtn.gameObject.transform.localScale = new Vector3 (0.1f, 0.1f, 1f);
			tipBtn.gameObject.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.15f).SetEase (Ease.OutBack);
		}
	}


	/// <summary>
	/// Three-star outcome, which shows the ok button and hides the tip button. The lottery button
	/// appears only if the per-chapter flag allows it.
	/// </summary>
	private void TrackEntry_Event03(Spine.AnimationState state, int trackIndex, Spine.Event e) {
		if (e.Data.Name == "stop") {
			GobuttonNo.SetActive (false);
			GobuttonOk.SetActive (true);

			GobuttonOk.transform.localScale = new Vector3 (0.1f, 0.1f, 1f);
			GobuttonOk.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.15f).SetUpdate(true).SetEase (Ease.OutBack);


			tipBtn.gameObject.SetActive (false);
			// For chapters 1 to 8, isShow becomes true when "threeStarN" is missing or not equal
			// to 1. For example, chapter 2 with no key shows the button and stores 0. Chapter 9
			// has no case, so it never shows the button.
			bool isShow = false;
			switch (managerMonologue.selectedChapter) {
			case 1:
				if (PlayerPrefs.HasKey ("threeStar1") && PlayerPrefs.GetInt ("threeStar1") == 1) {
				} else {
					isShow = true;
					// Only 0 is written here, so this method never suppresses the button on a
					// later visit by itself.
					PlayerPrefs.SetInt ("threeStar1", 0);
					PlayerPrefs.Save ();
				}
				break;
			case 2:
				if (PlayerPrefs.HasKey ("threeStar2") && PlayerPrefs.GetInt ("threeStar2") == 1) {
				} else {
					isShow = true;
					PlayerPrefs.SetInt ("threeStar2", 0);
					PlayerPrefs.Save ();
				}
				break;
			case 3:
				if (PlayerPrefs.HasKey ("threeStar3") && PlayerPrefs.GetInt ("threeStar3") == 1) {
				} else {
					isShow = true;
					PlayerPrefs.SetInt ("threeStar3", 0);
					PlayerPrefs.Save ();
				}
				break;
			case 4:
				if (PlayerPrefs.HasKey ("threeStar4") && PlayerPrefs.GetInt ("threeStar4") == 1) {
				} else {
					isShow = true;
					PlayerPrefs.SetInt ("threeStar4", 0);
					PlayerPrefs.Save ();
				}
				break;
			case 5:
				if (PlayerPrefs.HasKey ("threeStar5") && PlayerPrefs.GetInt ("threeStar5") == 1) {
				} else {
					isShow = true;
					PlayerPrefs.SetInt ("threeStar5", 0);
					PlayerPrefs.Save ();
				}
				break;
			case 6:
				if (PlayerPrefs.HasKey ("threeStar6") && PlayerPrefs.GetInt ("threeStar6") == 1) {
				} else {
					isShow = true;
					PlayerPrefs.SetInt ("threeStar6", 0);
					PlayerPrefs.Save ();
				}
				break;
			case 7:
				if (PlayerPrefs.HasKey ("threeStar7") && PlayerPrefs.GetInt ("threeStar7") == 1) {
				} else {
					isShow = true;
					PlayerPrefs.SetInt ("threeStar7", 0);
					PlayerPrefs.Save ();
				}
				break;
			case 8:
				if (PlayerPrefs.HasKey ("threeStar8") && PlayerPrefs.GetInt ("threeStar8") == 1) {
				} else {
					isShow = true;
					PlayerPrefs.SetInt ("threeStar8", 0);
					PlayerPrefs.Save ();
				}
				break;
			}

			if (isShow) {
				lotteryBtn.gameObject.SetActive (true);
				lotteryBtn.gameObject.transform.localScale = new Vector3 (0.1f, 0.1f, 1f);
				lotteryBtn.gameObject.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.15f).SetEase (Ease.OutBack);
			}
		}
	}

	/// <summary>
	/// Writes the count into chapterNStarCountNew for the selected chapter and then calls
	/// SetStarState. SetStarState runs even when no chapter matched.
	/// </summary>
	private void UpdateStarState (int starCount) {
		if (managerMonologue.selectedChapter == 1) {
			managerMonologue.chapter1StarCountNew = starCount;

		} else if (managerMonologue.selectedChapter == 2) {
			managerMonologue.chapter2StarCountNew = starCount;

		} else if (managerMonologue.selectedChapter == 3) {
			managerMonologue.chapter3StarCountNew = starCount;

		} else if (managerMonologue.selectedChapter == 4) {
			managerMonologue.chapter4StarCountNew = starCount;

		} else if (managerMonologue.selectedChapter == 5) {
			managerMonologue.chapter5StarCountNew = starCount;

		} else if (managerMonologue.selectedChapter == 6) {
			managerMonologue.chapter6StarCountNew = starCount;

		} else if (managerMonologue.selectedChapter == 7) {
			managerMonologue.chapter7StarCountNew = starCount;

		} else if (managerMonologue.selectedChapter == 8) {
			managerMonologue.chapter8StarCountNew = starCount;

		} else if (managerMonologue.selectedChapter == 9) {
			managerMonologue.chapter9StarCountNew = starCount;
		}

		managerMonologue.SetStarState ();
	}
}
