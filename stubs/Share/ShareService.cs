// Stand-in for the QQ / WeChat share service that ControllerSharePhotos hands photos to: a plain
// stand-in that sends nothing. It refuses a missing file, else logs the platform and the file.
using System.IO;
using UnityEngine;

namespace Share
{
    public enum SharePlatform
    {
        QQ, WeChat, WeChatMoments
    }

    public static class ShareService
    {
        /// <summary>False, and nothing shared, when there is no file at the path.</summary>
        public static bool SharePhoto(SharePlatform platform, string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                Debug.Log("Share: " + platform + " refused, no photo at '" + path + "'");
                return false;
            }
            Debug.Log("Share: " + platform + " gets " + path);
            return true;
        }
    }
}
