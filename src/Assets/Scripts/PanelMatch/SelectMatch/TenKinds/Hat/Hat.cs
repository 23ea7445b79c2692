/*
 * Data record for one hat; ManagerHat and HatIcon find it by no, load its sprite from icon and
 * match resource against object names and saved keys.
 */
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Hat;

namespace Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Hat
{
    /// <summary>
    ///帽子
    /// </summary>
    public class Hat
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
