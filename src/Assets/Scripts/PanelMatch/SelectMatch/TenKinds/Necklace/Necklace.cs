/*
 * Data record for one necklace; it is looked up by no, icon names its sprite, and resource names
 * the player object and the saved key.
 */
namespace Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Necklace
{
    /// <summary>
    ///项链
    /// </summary>
    public class Necklace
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
