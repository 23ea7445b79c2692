/*
 * Reveals the attached Text's initial string one character at a time once isActive is set, then
 * shows the whole string and sets isFinish.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Text))]
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 18;
    private float timer;
    public bool isActive;
    public string textValue;
    public Text text;
    public bool isFinish;
    // Use this for initialization
    void Start()
    {
        textValue = GetComponent<Text>().text;
        GetComponent<Text>().text = string.Empty;
        timer = 0;
        charsPerSecond = Mathf.Max(1, charsPerSecond);//速度设置
        text = GetComponent<Text>();
    }

    void StartTypewriting()
    {
        if (isActive)
        {
            try
            {
                // The length is charsPerSecond times elapsed time, truncated: at 18 per second and
                // a timer of 0.5 that is 9 characters. The timer grows only after the Substring,
                // so the first active frame shows nothing. Once the length passes the string's
                // end, Substring throws and the catch finishes the effect.
                text.text = textValue.Substring(0, (int)(charsPerSecond * timer));
                timer += Time.deltaTime;
            }
            catch (System.Exception)//开始显示过度，还没赋值时finish
            {
                OnFinish();
            }
        }
    }

    public void OnFinish()
    {
        isActive = false;
        isFinish = true;
        timer = 0;
        GetComponent<Text>().text = textValue;//直接显示
    }

    // Update is called once per frame
    void Update()
    {
        StartTypewriting();
    }
}
