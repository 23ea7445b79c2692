/*
 * Steps through a chapter monologue one line per click on this object's button, revealing each
 * line through a typewriter effect. Start caches the typewriter and Text on the child
 * "Image/Text", the ManagerMonologue on the sibling "Ui002" and the sibling "BgMonolog"
 * background. A click while a line is unfinished only completes that line; once it is finished,
 * the next click shows the next line of the list picked by the manager's selectedChapter. When
 * that list runs out, or the skip button is pressed, the panel and background are hidden and the
 * line counter goes back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ControllerMonologue : MonoBehaviour {
    private Button button;
    private Button buttonSkip;
    private TypewriterEffect typewriterEffect;
    private ManagerMonologue managerMonologue;
    private Text monologueText;
    private GameObject bgMonolog;
    /// <summary>
    /// Position of the next line to show in the current chapter's list; it starts at 1 and is set
    /// back to 1 on every close, so entry 0 of a list is never shown by this class.
    /// </summary>
    private int index = 1;
	// Use this for initialization
	void Start () {
        // Transform.FindChild returns null when a path is not found, so renaming or moving any of
        // the objects looked up below makes Start throw before the handlers are ready.
        button = transform.GetComponent<Button>();
        button.onClick.AddListener(OnButtonClick);

       buttonSkip = transform.FindChild("ButtonSkip").GetComponent<Button>();
       buttonSkip.onClick.AddListener(OnButtonSkip);

        typewriterEffect = transform.FindChild("Image/Text").GetComponent<TypewriterEffect>();
        managerMonologue = transform.parent.FindChild("Ui002").GetComponent<ManagerMonologue>();
        monologueText = transform.FindChild("Image/Text").GetComponent<Text>();


        bgMonolog = transform.parent.FindChild("BgMonolog").gameObject;
    }



    /// <summary>
    /// Ends the monologue at once: the current line is finished through the typewriter, the counter
    /// is reset so the next opening starts again at entry 1, and both the panel and its background
    /// are hidden.
    /// </summary>
    void OnButtonSkip() {
        typewriterEffect.OnFinish();
        index = 1;
        transform.gameObject.SetActive(false);
        bgMonolog.SetActive(false);
    }
    void OnButtonClick() {

        // While the current line is still being revealed, a click only calls OnFinish and leaves
        // index unchanged, so moving on takes another click.
        if (!typewriterEffect.isFinish) {
            typewriterEffect.OnFinish();
        } else {
            // The list is picked again on every click, so if selectedChapter changes mid-monologue
            // the same index is read from the new chapter's list.
            switch (managerMonologue.selectedChapter) {
                case 1:
                    // index <= Count - 1 is the same as index < Count. Example: with 3 entries,
                    // finished clicks show entries 1 and 2 (index becomes 2, then 3), and the next
                    // one finds 3 > 2 and closes; an empty list gives Count - 1 = -1, so the first
                    // finished click closes at once.
                    if (index <= managerMonologue.list01.Count - 1) {

                        monologueText.text = managerMonologue.list01[index];
                        // The typewriter is handed the full line and the Text it writes to;
                        // clearing isFinish makes the next click take the OnFinish branch unless
                        // isFinish is set back to true in between.
                        typewriterEffect.isActive = true;
                        typewriterEffect.textValue = monologueText.text;
                        typewriterEffect.text = monologueText;
                        index++;
                        typewriterEffect.isFinish = false;

                    } else {
                        // index is reset before the panel is hidden, so reopening restarts at
                        // entry 1; while the object is inactive its button receives no clicks.
                        index = 1;
                        transform.gameObject.SetActive(false);
                        bgMonolog.SetActive(false);
                    }
                    break;
                case 2:
                    if (index <= managerMonologue.list02.Count - 1) {

                        monologueText.text = managerMonologue.list02[index];
                        typewriterEffect.isActive = true;
                        typewriterEffect.textValue = monologueText.text;
                        typewriterEffect.text = monologueText;
                        index++;
                        typewriterEffect.isFinish = false;

                    } else {
                        index = 1;
                        transform.gameObject.SetActive(false);
                        bgMonolog.SetActive(false);
                    }
                    break;
                case 3:
                    if (index <= managerMonologue.list03.Count - 1) {

                        monologueText.text = managerMonologue.list03[index];
                        typewriterEffect.isActive = true;
                        typewriterEffect.textValue = monologueText.text;
                        typewriterEffect.text = monologueText;
                        index++;
                        typewriterEffect.isFinish = false;

                    } else {
                        index = 1;
                        transform.gameObject.SetActive(false);
                        bgMonolog.SetActive(false);
                    }
                    break;
                case 4:
                    if (index <= managerMonologue.list04.Count - 1) {

                        monologueText.text = managerMonologue.list04[index];
                        typewriterEffect.isActive = true;
                        typewriterEffect.textValue = monologueText.text;
                        typewriterEffect.text = monologueText;
                        index++;
                        typewriterEffect.isFinish = false;

                    } else {
                        index = 1;
                        transform.gameObject.SetActive(false);
                        bgMonolog.SetActive(false);
                    }
                    break;
                case 5:
                    if (index <= managerMonologue.list05.Count - 1) {

                        monologueText.text = managerMonologue.list05[index];
                        typewriterEffect.isActive = true;
                        typewriterEffect.textValue = monologueText.text;
                        typewriterEffect.text = monologueText;
                        index++;
                        typewriterEffect.isFinish = false;

                    } else {
                        index = 1;
                        transform.gameObject.SetActive(false);
                        bgMonolog.SetActive(false);
                    }
                    break;
                case 6:
                    if (index <= managerMonologue.list06.Count - 1) {

                        monologueText.text = managerMonologue.list06[index];
                        typewriterEffect.isActive = true;
                        typewriterEffect.textValue = monologueText.text;
                        typewriterEffect.text = monologueText;
                        index++;
                        typewriterEffect.isFinish = false;

                    } else {
                        index = 1;
                        transform.gameObject.SetActive(false);
                        bgMonolog.SetActive(false);
                    }
                    break;
                case 7:
                    if (index <= managerMonologue.list07.Count - 1) {

                        monologueText.text = managerMonologue.list07[index];
                        typewriterEffect.isActive = true;
                        typewriterEffect.textValue = monologueText.text;
                        typewriterEffect.text = monologueText;
                        index++;
                        typewriterEffect.isFinish = false;

                    } else {
                        index = 1;
                        transform.gameObject.SetActive(false);
                        bgMonolog.SetActive(false);
                    }
                    break;
                case 8:
                    if (index <= managerMonologue.list08.Count - 1) {

                        monologueText.text = managerMonologue.list08[index];
                        typewriterEffect.isActive = true;
                        typewriterEffect.textValue = monologueText.text;
                        typewriterEffect.text = monologueText;
                        index++;
                        typewriterEffect.isFinish = false;

                    } else {
                        index = 1;
                        transform.gameObject.SetActive(false);
                        bgMonolog.SetActive(false);
                    }
                    break;
                // Chapters 1 to 8 read list01 to list08; every other value, such as 0, 9 or a
                // negative number, falls here and reads list09 with the same steps.
                default:
                    if (index <= managerMonologue.list09.Count - 1) {

                        monologueText.text = managerMonologue.list09[index];
                        typewriterEffect.isActive = true;
                        typewriterEffect.textValue = monologueText.text;
                        typewriterEffect.text = monologueText;
                        index++;
                        typewriterEffect.isFinish = false;

                    } else {
                        index = 1;
                        transform.gameObject.SetActive(false);
                        bgMonolog.SetActive(false);
                    }
                    break;
            }


        }



    }
}
