/*
 * Holds one coat entry from the match table; resource names the player's coat object, icon its
 * sprite.
 */
namespace Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Coat
{
    public class Coat
    {
        public int no = 0;
        public string name = string.Empty;
        public string sort = string.Empty;
        public string icon = string.Empty;
        public int isAnim = 0;
        public string resource = string.Empty;
        public string intro = string.Empty;
    }
}
