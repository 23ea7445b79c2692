/*
 * Start parses the MatchTable text with LitJson, looks up the ten panel children by fixed names,
 * and empties every static item and icon list before refilling them. Each record becomes an object
 * of the category its Sort string selects and is appended to that category's list; hair reads its
 * own three part keys, the rest share one key set. Only then is LevelTableParse initiated and each
 * category manager asked to build icons, because the builders read the finished lists and, for
 * coat and bottoms, the level table.
 */
using UnityEngine;
using LitJson;
using Assets.Scripts;
using Assets.Scripts.PanelMatch.TenKinds;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Makeup;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Coat;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Shirt;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Bottoms;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Socks;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Shoes;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Hat;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Necklace;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Handheld;
/// <summary>
/// Fills the static per-category item lists from the bundled "MatchTable" resource at each scene
/// start, then builds the icon list of each wardrobe panel from them.
/// </summary>
public class ManagerToggleGroup : MonoBehaviour
{
   
    /// <summary>
    /// Start overwrites every panel field from a child of the same name, so values assigned in the
    /// Inspector are replaced.
    /// </summary>
    public GameObject hairGameObject;
    public GameObject makeupGameObject;
    public GameObject coatGameObject;
    public GameObject shirtGameObject;
    public GameObject bottomsGameObject;
    public GameObject socksGameObject;
    public GameObject shoesGameObject;
    public GameObject hatGameObject;
    public GameObject necklaceGameObject;
   
    public GameObject handheldGameObject;

   
  


    void Start()
    {
        // MatchTable must be a text asset under Resources holding a JSON array of records; if it
        // is missing, Load returns null and this line throws.
        JsonData dt = JsonMapper.ToObject(Resources.Load("MatchTable").ToString());
        // The ten panels are found by fixed child names, so each child must exist under this
        // object with exactly that name.
        hairGameObject = transform.FindChild("Hair").gameObject;
        makeupGameObject = transform.FindChild("Makeup").gameObject;
        coatGameObject = transform.FindChild("Coat").gameObject;
        shirtGameObject = transform.FindChild("Shirt").gameObject;
        bottomsGameObject = transform.FindChild("Bottoms").gameObject;
        socksGameObject = transform.FindChild("Socks").gameObject;
        shoesGameObject = transform.FindChild("Shoes").gameObject;
        hatGameObject = transform.FindChild("Hat").gameObject;
        necklaceGameObject = transform.FindChild("Necklace").gameObject;
       
        handheldGameObject = transform.FindChild("Handheld").gameObject;

        // The lists are static and outlive the scene, so they are emptied first; a second Start in
        // the same session then adds no item or icon twice.
        ManagerHair.hairList.Clear();
        ManagerHair.hairIconList.Clear();
        ManagerMakeup.makeupList.Clear();
        ManagerMakeup.makeupIconList.Clear();
        ManagerCoat.coatList.Clear();
        ManagerCoat.coatIconList.Clear();
        ManagerShirt.shirtList.Clear();
        ManagerShirt.shirtIconList.Clear();
        ManagerBottoms.bottomsList.Clear();
        ManagerBottoms.bottomsIconList.Clear();
        ManagerSocks.socksList.Clear();
        ManagerSocks.socksIconList.Clear();
        ManagerShoes.shoesList.Clear();
        ManagerShoes.shoesIconList.Clear();
        ManagerHat.hatList.Clear();
        ManagerHat.hatIconList.Clear();
        ManagerNecklace.necklaceList.Clear();
        ManagerNecklace.necklaceIconList.Clear();
        ManagerHandheld.handheldList.Clear();
        ManagerHandheld.handheldIconList.Clear();
        // Each record is routed by its Sort string alone; records whose Sort matches no branch are
        // skipped without error.
        foreach (JsonData data in dt)
        {
            // Every record needs a Sort key; the same string is copied into the sort field of the
            // object built.
            string sort = data["Sort"].ToString();
            if (sort == "Hair")
            {
                // Hair records carry Bang, HairBefore and HairBehind in place of the Resource key
                // the other categories read.
                Hair hair = new Hair();
                // No and isAnim go through their string form, so a JSON number 1001 becomes "1001"
                // and parses to 1001, while non-integer text makes int.Parse throw.
                int no = int.Parse(data["No"].ToString());
                string name = data["Name"].ToString();
                string icon = data["Icon"].ToString();
                int isAnim = int.Parse(data["isAnim"].ToString());
                string bang = data["Bang"].ToString();
                string hairBefore = data["HairBefore"].ToString();
                string hairBehind = data["HairBehind"].ToString();
                // The Introduce key is stored under the shorter field name intro.
                string introduce = data["Introduce"].ToString();
                hair.no = no;
                hair.name = name;
                hair.sort = sort;
                hair.icon = icon;
                hair.isAnim = isAnim;
                hair.bang = bang;
                hair.hairBefore = hairBefore;
                hair.hairBehind = hairBehind;
                hair.intro = introduce;
                // Items are appended in table order, and the coat and bottoms builders later walk
                // their lists by index in that same order.
                ManagerHair.hairList.Add(hair);
            }
            else if (sort == "FaceWings")
            {
                // Records with Sort "FaceWings" become Makeup entries, and their sort field keeps
                // "FaceWings" rather than a makeup name.
                Makeup makeup = new Makeup();
                int no = int.Parse(data["No"].ToString());
                string name = data["Name"].ToString();
                string icon = data["Icon"].ToString();
                int isAnim = int.Parse(data["isAnim"].ToString());
                // Every category from here on reads the same seven keys: Sort, No, Name, Icon,
                // isAnim, Resource and Introduce.
                string resource = data["Resource"].ToString();
                string introduce = data["Introduce"].ToString();
                makeup.no = no;
                makeup.name = name;
                makeup.sort = sort;
                makeup.icon = icon;
                makeup.isAnim = isAnim;
                makeup.resource = resource;
                makeup.intro = introduce;
                ManagerMakeup.makeupList.Add(makeup);
            }
            else if (sort == "Coat")
            {
                Coat coat = new Coat();
                int no = int.Parse(data["No"].ToString());
                string name = data["Name"].ToString();
                string icon = data["Icon"].ToString();
                int isAnim = int.Parse(data["isAnim"].ToString());
                // Resource must equal the name of a GameObject in managerPlayer.coatGoList for
                // CoatIcon to find the garment, and is also the PlayerPrefs key ManagerCoat
                // checks.
                string resource = data["Resource"].ToString();
                string introduce = data["Introduce"].ToString();
                coat.no = no;
                coat.name = name;
                coat.sort = sort;
                coat.icon = icon;
                coat.isAnim = isAnim;
                coat.resource = resource;
                coat.intro = introduce;
                ManagerCoat.coatList.Add(coat);
            }
            else if (sort == "Shirt")
            {
                // Shirts matter beyond their own panel: CoatIcon and BottomsIcon count any active
                // object in managerPlayer.shirtGoList as worn clothing.
                Shirt shirt = new Shirt();
                int no = int.Parse(data["No"].ToString());
                string name = data["Name"].ToString();
                string icon = data["Icon"].ToString();
                int isAnim = int.Parse(data["isAnim"].ToString());
                string resource = data["Resource"].ToString();
                string introduce = data["Introduce"].ToString();
                shirt.no = no;
                shirt.name = name;
                shirt.sort = sort;
                shirt.icon = icon;
                shirt.isAnim = isAnim;
                shirt.resource = resource;
                shirt.intro = introduce;
                ManagerShirt.shirtList.Add(shirt);
            }
            else if (sort == "Bottoms")
            {
                Bottoms bottoms = new Bottoms();
                int no = int.Parse(data["No"].ToString());
                string name = data["Name"].ToString();
                string icon = data["Icon"].ToString();
                int isAnim = int.Parse(data["isAnim"].ToString());
                // As with coats, this Resource string is both the object name BottomsIcon
                // activates and the PlayerPrefs key ManagerBottoms consults for listed items.
                string resource = data["Resource"].ToString();
                string introduce = data["Introduce"].ToString();
                bottoms.no = no;
                bottoms.name = name;
                bottoms.sort = sort;
                bottoms.icon = icon;
                bottoms.isAnim = isAnim;
                bottoms.resource = resource;
                bottoms.intro = introduce;
                // Append order decides both icon order in the panel and which listed entry num
                // ends up on in ManagerBottoms.
                ManagerBottoms.bottomsList.Add(bottoms);
            }
            else if (sort == "Socks")
            {
                // Socks, shoes, hat, necklace and handheld entries are built the same way and take
                // no part in the underwear check the clothing icons make.
                Socks socks = new Socks();
                int no = int.Parse(data["No"].ToString());
                string name = data["Name"].ToString();
                string icon = data["Icon"].ToString();
                int isAnim = int.Parse(data["isAnim"].ToString());
                string resource = data["Resource"].ToString();
                string introduce = data["Introduce"].ToString();
                socks.no = no;
                socks.name = name;
                socks.sort = sort;
                socks.icon = icon;
                socks.isAnim = isAnim;
                socks.resource = resource;
                socks.intro = introduce;
                ManagerSocks.socksList.Add(socks);
            }
            else if (sort == "Shoes")
            {
                Shoes shoes = new Shoes();
                int no = int.Parse(data["No"].ToString());
                string name = data["Name"].ToString();
                string icon = data["Icon"].ToString();
                int isAnim = int.Parse(data["isAnim"].ToString());
                string resource = data["Resource"].ToString();
                string introduce = data["Introduce"].ToString();
                shoes.no = no;
                shoes.name = name;
                shoes.sort = sort;
                shoes.icon = icon;
                shoes.isAnim = isAnim;
                shoes.resource = resource;
                shoes.intro = introduce;
                ManagerShoes.shoesList.Add(shoes);
            }
            else if (sort == "Hat")
            {
                Hat hat = new Hat();
                int no = int.Parse(data["No"].ToString());
                string name = data["Name"].ToString();
                string icon = data["Icon"].ToString();
                int isAnim = int.Parse(data["isAnim"].ToString());
                string resource = data["Resource"].ToString();
                string introduce = data["Introduce"].ToString();
                hat.no = no;
                hat.name = name;
                hat.sort = sort;
                hat.icon = icon;
                hat.isAnim = isAnim;
                hat.resource = resource;
                hat.intro = introduce;
                ManagerHat.hatList.Add(hat);
            }
            else if (sort == "Necklace")
            {
                Necklace necklace = new Necklace();
                int no = int.Parse(data["No"].ToString());
                string name = data["Name"].ToString();
                string icon = data["Icon"].ToString();
                int isAnim = int.Parse(data["isAnim"].ToString());
                string resource = data["Resource"].ToString();
                string introduce = data["Introduce"].ToString();
                necklace.no = no;
                necklace.name = name;
                necklace.sort = sort;
                necklace.icon = icon;
                necklace.isAnim = isAnim;
                necklace.resource = resource;
                necklace.intro = introduce;
                ManagerNecklace.necklaceList.Add(necklace);
            }
            else if (sort == "Handheld")
            {
                // Like every branch, this builds a fresh object per record, so two records with
                // the same No produce two entries.
                Handheld handheld = new Handheld();
                int no = int.Parse(data["No"].ToString());
                string name = data["Name"].ToString();
                string icon = data["Icon"].ToString();
                int isAnim = int.Parse(data["isAnim"].ToString());
                string resource = data["Resource"].ToString();
                string introduce = data["Introduce"].ToString();
                
                handheld.no = no;
                handheld.name = name;
                handheld.sort = sort;
                handheld.icon = icon;
                handheld.isAnim = isAnim;
                handheld.resource = resource;
                handheld.intro = introduce;
             
                
                ManagerHandheld.handheldList.Add(handheld);

            }
        }

        // The coat and bottoms builders read LevelTableParse.levelList[8], so the level table is
        // initiated here, after all item lists are full and before any icon is built.
        LevelTableParse.Initiate();
       
        // The builders take the panels found above; ManagerCoat and ManagerBottoms, for example,
        // clone one icon per allowed entry and add each to the icon list cleared earlier.
        ManagerHair.InstantiateIcon(hairGameObject);
        ManagerMakeup.InstantiateIcon(makeupGameObject);
        ManagerCoat.InstantiateIcon(coatGameObject);
        ManagerShirt.InstantiateIcon(shirtGameObject);
        ManagerBottoms.InstantiateIcon(bottomsGameObject);
        ManagerSocks.InstantiateIcon(socksGameObject);
        ManagerShoes.InstantiateIcon(shoesGameObject);
        ManagerHat.InstantiateIcon(hatGameObject);
        ManagerNecklace.InstantiateIcon(necklaceGameObject);
        
        ManagerHandheld.InstantiateIcon(handheldGameObject);

    }
}
