using UnityEngine;
using Share;

/// <summary>
/// 分享照片（在Canvas上）：hands a saved photo file to the QQ or WeChat share service.
/// </summary>
public class ControllerSharePhotos : MonoBehaviour
{
    public void ShareToQQ(string path)
    {
        ShareService.SharePhoto(SharePlatform.QQ, path);
    }

    public void ShareToWeChat(string path)
    {
        ShareService.SharePhoto(SharePlatform.WeChat, path);
    }

    public void ShareToWeChatMoments(string path)
    {
        ShareService.SharePhoto(SharePlatform.WeChatMoments, path);
    }
}
