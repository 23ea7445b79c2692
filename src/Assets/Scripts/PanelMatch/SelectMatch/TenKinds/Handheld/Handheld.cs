/*
 * Data record for one handheld item; other code finds it by no, loads its sprite from icon and
 * matches resource against player object names.
 */
namespace Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Handheld
{
    /// <summary>
    ///道具
    /// </summary>
    public class Handheld
    {
        public int no;
        public int isAnim;
        public string name = string.Empty;
        public string sort = string.Empty;
        public string icon = string.Empty;
        public string resource = string.Empty;
        public string intro = string.Empty;
    }
}
