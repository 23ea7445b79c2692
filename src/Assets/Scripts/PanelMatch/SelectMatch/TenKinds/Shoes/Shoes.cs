/*
 * Holds one shoes entry: a number, an int flag, and five strings that default to empty rather than
 * null.
 */
namespace Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Shoes
{
    public class Shoes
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
