/*
 * Holds one hair entry from the match table; bang, hairBefore and hairBehind each name a player
 * object that HairIcon switches on.
 */
using UnityEngine;

namespace Assets.Scripts.PanelMatch.TenKinds
{
    public class Hair
    {
        public int no = 0;
        public string name = string.Empty;
        public string sort = string.Empty;
        public string icon = string.Empty;
        public int isAnim = 0;
        public string bang = string.Empty;
        public string hairBefore = string.Empty;
        public string hairBehind=string.Empty;
        public string intro=string.Empty;
    }
}
