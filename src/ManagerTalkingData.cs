/*
 * Opens an analytics session when the component starts and again whenever the app regains focus.
 * It closes the session on pause, quit or destroy, and registers the device ID as an anonymous
 * account once at start.
 */
using UnityEngine;

public class ManagerTalkingData : MonoBehaviour {
    // Use this for initialization
    void Start()
    {
        TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "dordano");                  //填写游戏在GA上申请到的App ID,及自定义的渠道ID
        TDGAAccount account;
        account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
        account.SetAccountType(AccountType.ANONYMOUS);                  //设置账号类型为匿名
    }


    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
        TalkingDataGA.OnEnd();            //调用OnEnd(),设置统计为结束
    }

    /// <summary>
    /// Only the true case restarts the session. Losing focus does nothing here; closing is left to
    /// OnApplicationPause.
    /// </summary>
    void OnApplicationFocus(bool hasFocus)              // 游戏进入后台，再返回到前台时，调用OnStart()，重新启动统计功能
    {
        if (hasFocus)
        {
            TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "dordano");
        }
    }

    void OnApplicationPause(bool pauseStatus)          // 当游戏进入后台时，调用OnEnd(),设置统计为结束
    {
        if (pauseStatus)
        {
            TalkingDataGA.OnEnd();
        }
    }

    void OnApplicationQuit()               // 当应用关闭时，统计游戏的退出
    {
        TalkingDataGA.OnEnd();
    }

}
