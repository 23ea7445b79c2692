// The host's part of the start: builds in code the objects that the game's two scene files would
// hold, with the real scripts on them, and registers the scenes for SceneManager.LoadScene.
using System;
using System.Collections.Generic;
using LitJson;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The scene the game starts in.</summary>
    public const string First = "SceneSelect";

    /// <summary>The ten wardrobe categories: tab name, MatchTable sort, slot on the figure, icon script.</summary>
    static readonly (string tab, string sort, string slot, Action<GameObject, ManagerPlayer> script)[] categories =
    {
        ("Hair", "Hair", null, (icon, player) => icon.AddComponent<HairIcon>().managerPlayer = player),
        ("Makeup", "FaceWings", "Head/FaceWings", (icon, player) => icon.AddComponent<MakeupIcon>().managerPlayer = player),
        ("Coat", "Coat", "Ontology/Coat", (icon, player) => icon.AddComponent<CoatIcon>().managerPlayer = player),
        ("Shirt", "Shirt", "Ontology/Shirt", (icon, player) => icon.AddComponent<ShirtIcon>().managerPlayer = player),
        ("Bottoms", "Bottoms", "Ontology/Bottoms", (icon, player) => icon.AddComponent<BottomsIcon>().managerPlayer = player),
        ("Socks", "Socks", "Ontology/Socks", (icon, player) => icon.AddComponent<SocksIcon>().managerPlayer = player),
        ("Shoes", "Shoes", "Ontology/Shoes", (icon, player) => icon.AddComponent<ShoesIcon>().managerPlayer = player),
        ("Hat", "Hat", "Head/Hat", (icon, player) => icon.AddComponent<HatIcon>().managerPlayer = player),
        ("Necklace", "Necklace", "Ontology/Necklace1", (icon, player) => icon.AddComponent<NecklaceIcon>().managerPlayer = player),
        ("Handheld", "Handheld", "Ontology/Handheld", (icon, player) => icon.AddComponent<HandheldIcon>().managerPlayer = player),
    };

    public static void Register()
    {
        // Both builders are keyed by scene name; Program starts with First, so First must be
        // registered before Host.Start.
        Host.RegisterScene(First, BuildSelect);
        Host.RegisterScene("SceneMonologue", BuildMonologue);
    }

    static void BuildSelect()
    {
        // Node makes the Canvas root's Select child; the nine buttons Button1 to Button9 exist
        // before ControllerSelect is added.
        GameObject select = Node(new GameObject("Canvas"), "Select");
        for (int i = 1; i <= 9; i++) Add<Button>(select, "Button" + i);
        select.AddComponent<ControllerSelect>();
    }

    static void BuildMonologue()
    {
        // The canvas scripts come before any child; ControllerQuit looks up LayerQuit only in its
        // Start, not when it is added.
        var canvas = new GameObject("Canvas");
        canvas.AddComponent<ControllerQuit>();
        canvas.AddComponent<ControllerSharePhotos>();
        canvas.AddComponent<YoMobManager>();
        canvas.AddComponent<ManagerTalkingData>();

        // Children are appended in call order, so Ui004, Ui003, Woman, BgMonolog, LayerMonolog,
        // Ui002, Photo, Begin and the dialog layers keep that sibling order, even though Ui003 is
        // filled after Woman.
        BuildGrade(Node(canvas, "Ui004"));
        GameObject ui003 = Node(canvas, "Ui003");
        // The figure is built before the wardrobe because each category's icon script is handed
        // this ManagerPlayer.
        ManagerPlayer player = BuildFigure(Node(canvas, "Woman"));
        BuildWardrobe(ui003, player);
        Add<Image>(canvas, "BgMonolog");
        BuildMonolog(Node(canvas, "LayerMonolog"));
        BuildChapters(Node(canvas, "Ui002"));
        BuildAlbum(Node(canvas, "Photo", false));
        BuildStart(Node(canvas, "Begin"));
        BuildDialogs(canvas);
    }

    static void BuildGrade(GameObject ui004)
    {
        Add<Image>(ui004, "ImageMap");
        Add<SkeletonGraphic>(ui004, "Button/Start");
        // All four grade buttons start hidden.
        foreach (string path in new[] { "Button/Button_no", "Button/Button_ok", "Button_1/Button_no", "Button_1/Button_ok" })
        {
            Add<Button>(ui004, path, false);
        }
        ui004.AddComponent<ControllerGrade>();
    }

    /// <summary>One child per MatchTable row under its slot; at start the default hair and the pajamas show.</summary>
    static ManagerPlayer BuildFigure(GameObject woman)
    {
        foreach (string part in new[] { "Hand", "Pajamas", "Bra", "Underwear" })
        {
            // Hand and Pajamas start shown, Bra and Underwear hidden.
            Node(woman, "ToyLayer_1/Ontology/" + part, part == "Hand" || part == "Pajamas");
        }
        // MatchTable is read once and scanned in full for each of the ten categories.
        JsonData rows = JsonMapper.ToObject(Resources.Load("MatchTable").ToString());
        foreach ((string tab, string sort, string slot, var script) in categories)
        {
            // Hair has no single slot: its rows fill three parents, two under Head and one under
            // Behind.
            if (slot == null)
            {
                Node(woman, "ToyLayer_1/Head/Bang");
                Node(woman, "ToyLayer_1/Head/HairBefore");
                Node(woman, "ToyLayer_1/Behind/HairBehind");
            }
            else
            {
                // The slot parent is made and shown even when no row has this sort.
                Node(woman, "ToyLayer_1/" + slot);
            }
            foreach (JsonData row in rows)
            {
                if (row["Sort"].ToString() != sort) continue;
                if (slot != null)
                {
                    // A row with Sort Hat and Resource R becomes ToyLayer_1/Head/Hat/R, hidden.
                    Node(woman, "ToyLayer_1/" + slot + "/" + row["Resource"], false);
                    continue;
                }
                // Hair rows whose Bang is w10008_Bang start shown, all three parts; as Node reuses
                // an existing child, a part name shared by two rows is made once and keeps the
                // state the later row set.
                bool isDefault = row["Bang"].ToString() == "w10008_Bang";
                Node(woman, "ToyLayer_1/Head/Bang/" + row["Bang"], isDefault);
                Node(woman, "ToyLayer_1/Head/HairBefore/" + row["HairBefore"], isDefault);
                Node(woman, "ToyLayer_1/Behind/HairBehind/" + row["HairBehind"], isDefault);
            }
        }
        // ManagerPlayer is added last, when every part is in place.
        return woman.AddComponent<ManagerPlayer>();
    }

    static void BuildWardrobe(GameObject ui003, ManagerPlayer player)
    {
        Add<Text>(ui003, "Title/Text");
        foreach (string path in new[] { "Exit", "Task", "Button", "Photo", "Options/ButtonCancel", "Options/ButtonOK" })
        {
            Add<Button>(ui003, path);
        }
        // Node's default would show Options, which Add already made for its two buttons, so it is
        // hidden in a step of its own.
        Node(ui003, "Options").SetActive(false);
        GameObject tips = Node(ui003, "Border/Tips");
        var tipsGroup = tips.AddComponent<ToggleGroup>();
        // The tabs follow the categories' order, so the first tab is Hair.
        foreach ((string tab, string sort, string slot, var script) in categories)
        {
            // Each tab is a toggle in the one group on Tips, with its own ManagerScroll, whose
            // hidden ScrollRect child is set here and which gets the tab's value changes through
            // isDisplayScroll.
            Toggle tabToggle = Add<Toggle>(tips, tab);
            tabToggle.group = tipsGroup;
            var scroll = tabToggle.gameObject.AddComponent<ManagerScroll>();
            scroll.scrollRect = Node(tabToggle.gameObject, "ScrollRect", false);
            tabToggle.onValueChanged.AddListener(scroll.isDisplayScroll);
            ToggleGroup iconGroup = Add<ToggleGroup>(scroll.scrollRect, "IconContainer");
            // With switch-off allowed, every icon in a list may be off at once.
            iconGroup.allowSwitchOff = true;
            // One hidden Icon template per list, with an Image, a Text child and a hidden Image
            // child; the category's lambda then adds its icon script and gives it the player.
            Toggle icon = Add<Toggle>(iconGroup.gameObject, "Icon", false);
            icon.group = iconGroup;
            icon.gameObject.AddComponent<Image>();
            Add<Text>(icon.gameObject, "Text");
            Add<Image>(icon.gameObject, "Image", false);
            script(icon.gameObject, player);
        }
        // ManagerToggleGroup, ManagerMatch and ControllerCamera go on after all ten tabs exist.
        tips.AddComponent<ManagerToggleGroup>();
        ui003.AddComponent<ManagerMatch>();
        ui003.AddComponent<ControllerCamera>();
    }

    static void BuildMonolog(GameObject layerMonolog)
    {
        // The whole monologue layer is itself a button.
        layerMonolog.AddComponent<Button>();
        Add<Text>(layerMonolog, "Image/Text").gameObject.AddComponent<TypewriterEffect>();
        Add<Button>(layerMonolog, "ButtonSkip");
        layerMonolog.AddComponent<ControllerMonologue>();
    }

    /// <summary>Nine chapter buttons; chapters 2 to 9 start under their cover.</summary>
    static void BuildChapters(GameObject ui002)
    {
        ui002.AddComponent<Image>();
        for (int n = 1; n <= 9; n++)
        {
            string button = "Panel/Button" + n;
            Add<Button>(ui002, button);
            Add<Text>(ui002, button + "/Picture/Text");
            // Three stars per chapter, all hidden.
            for (int k = 1; k <= 3; k++) Node(ui002, button + "/star/star" + k, false);
            if (n > 1) Node(ui002, button + "/reverse");
        }
        Add<Button>(ui002, "Photo");
        // The panel's own Button starts hidden, unlike Photo and Exit.
        Add<Button>(ui002, "Button", false);
        Add<Button>(ui002, "Exit");
        ui002.AddComponent<ManagerMonologue>();
    }

    /// <summary>The album: its cell template shows a placeholder picture.</summary>
    static void BuildAlbum(GameObject photo)
    {
        Add<Button>(photo, "Exit");
        GameObject cell = Add<Button>(photo, "GameObject/Photo1/Button1").gameObject;
        Add<Image>(cell, "Image");
        Image picture = Add<Image>(cell, "Photo");
        // A 1 by 1 texture with a rect of exactly 0,0,1,1, which Sprite.Create accepts since it
        // throws only for a rect reaching outside; the pivot is the centre.
        picture.sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.one / 2);
        // Create leaves the name empty, so it is set afterwards.
        picture.sprite.name = "AlbumPicture";
        Add<Text>(cell, "Text");
        cell.AddComponent<ManageCell>();
        Add<GridLayoutGroup>(photo, "GameObject/Photo1/Image");
        Add<Image>(photo, "Photo2", false);
        // Node sets only the last step's state, so Photo2 stays hidden while its Image and Delete
        // are marked active.
        Add<Image>(photo, "Photo2/Image");
        Add<Button>(photo, "Photo2/Delete");
        photo.AddComponent<ManagePhoto>();
    }

    static void BuildStart(GameObject begin)
    {
        Add<Button>(begin, "In");
        Add<Button>(begin, "Exit");
        begin.AddComponent<ControllerStart>();
    }

    static void BuildDialogs(GameObject canvas)
    {
        // LayerDialog itself is made as a shown step on the way; only DialogTask and DialogTip
        // below it start hidden.
        GameObject task = Add<Button>(canvas, "LayerDialog/DialogTask", false).gameObject;
        Add<Text>(task, "Image/Text");
        Add<Button>(task, "Image/ButtonClose");
        GameObject tip = Add<Button>(canvas, "LayerDialog/DialogTip", false).gameObject;
        Add<Button>(tip, "Image/Button");

        GameObject layerTip = Node(canvas, "LayerTip", false);
        Add<Button>(layerTip, "Image/Button");
        Add<Text>(layerTip, "Image/Text");
        Add<Image>(layerTip, "Image/Image");
        Add<Image>(layerTip, "Image/ImageDis");

        GameObject layerPhoto = Node(canvas, "LayerPhoto", false);
        Add<Button>(layerPhoto, "ButtonSure");
        Toggle share = Add<Toggle>(layerPhoto, "ToggleShare");
        // The three share buttons start hidden under the toggle.
        foreach (string button in new[] { "ButtonQQ", "ButtonWeChat", "ButtonMoment" }) Add<Button>(share.gameObject, button, false);
        Add<Image>(layerPhoto, "ImagePhoto").rectTransform.sizeDelta = new Vector2(400, 600);

        // The mask's material begins white with alpha 0, fully transparent.
        Add<Image>(canvas, "ImageMask").material.color = new Color(1, 1, 1, 0);

        GameObject layerQuit = Node(canvas, "LayerQuit", false);
        Add<Button>(layerQuit, "Image/ButtonOk");
        Add<Button>(layerQuit, "Image/ButtonCancel");
    }

    /// <summary>The object at a path below the parent, made with any missing step on the way.</summary>
    static GameObject Node(GameObject parent, string path, bool active = true)
    {
        // Walks the path one name at a time, reusing a child found by name and creating and
        // parenting one only when it is missing; for Image/Text on a bare parent that makes both.
        Transform current = parent.transform;
        foreach (string name in path.Split('/'))
        {
            Transform next = current.Find(name);
            if (next == null)
            {
                next = new GameObject(name).transform;
                next.SetParent(current);
            }
            current = next;
        }
        // Only the final object's active state is set; steps that already existed keep theirs and
        // new ones stay active, as a new GameObject is.
        current.gameObject.SetActive(active);
        return current.gameObject;
    }

    static T Add<T>(GameObject parent, string path, bool active = true) where T : Component, new()
    {
        // Always adds a new component, so two calls on one path put two of them on the same
        // object.
        return Node(parent, path, active).AddComponent<T>();
    }
}
