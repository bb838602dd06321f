// The example's scenes: for each scene name, the objects that the scripts look up and the fields
// they read, as a saved scene would hold them, with blank placeholder art. This is the engine's
// part (a scene file), not the game's code.
using Action = System.Action;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code. The builders table maps every scene name to a method.
/// Register hands those pairs to Host.RegisterScene, and Boot creates the shared objects inside
/// Host.Build. Every scene method starts with Canvas, which makes the MenuManager and the hidden
/// popups; the method then adds its own objects, fills script fields directly or through Set, and
/// connects button events to script methods by name with Host.Wire. The inputFields table is filled
/// by Canvas and read by Player's type action.
/// </summary>
public static class Scenes
{
    /// <summary>The value-changed wiring of each input field, keyed by the field's Text.</summary>
    public static readonly Dictionary<Text, UnityEvent> inputFields = new Dictionary<Text, UnityEvent>();

    /// <summary>
    /// The keys are the only scene names that Program and Player's scene action accept.
    /// </summary>
    static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>
    {
        { "HomeScene", HomeScene },
        { "DressUpScene", DressUpScene },
        { "HireStylist", HireStylist },
        { "ChooseLocationScene", ChooseLocationScene },
        { "PhotoShootingScene", PhotoShootingScene },
        { "ContestScene", ContestScene }
    };

    public static IEnumerable<string> names
    {
        get { return builders.Keys; }
    }

    /// <summary>
    /// Program calls this before Boot and before it loads its first scene.
    /// </summary>
    public static void Register()
    {
        foreach (KeyValuePair<string, Action> builder in builders)
        {
            Host.RegisterScene(builder.Key, builder.Value);
        }
    }

    /// <summary>The objects kept across scenes, made once at start.</summary>
    public static void Boot()
    {
        // Everything Boot makes is created inside the callback given to Host.Build, not inside a
        // scene builder.
        Host.Build(() =>
        {
            GameBalance balance = Node("GameBalance").AddComponent<GameBalance>();
            // The contest rewards by place: 300 for first, 200 for second and 100 for third.
            balance.firstPlaceReward = 300;
            balance.secondPlaceReward = 200;
            balance.thirdPlaceReward = 100;
            GlobalRanking ranking = Node("GlobalRanking").AddComponent<GlobalRanking>();
            // Four rivals, with scores running from 1200 down to 400.
            ranking.rivals = new List<NameAndScore> { Rival("Anna", 1200), Rival("Mia", 950), Rival("Lily", 700), Rival("Zoe", 400) };
            GameObject sound = Node("SoundManager");
            sound.AddComponent<AudioSource>();
            SoundManager sounds = sound.AddComponent<SoundManager>();
            sounds.dressUpButtonClick = Asset<AudioClip>("DressUpClick");
            sounds.makeUpButtonClick = Asset<AudioClip>("MakeUpClick");
            sounds.actionCompleted1 = Asset<AudioClip>("ActionCompleted1");
            sounds.phrases = new List<AudioClip> { Asset<AudioClip>("PhraseGorgeous"), Asset<AudioClip>("PhraseStunning"), Asset<AudioClip>("PhraseLovely") };
        });
    }

    static void HomeScene()
    {
        Transform canvas = Canvas();
        MenuManager menu = canvas.GetComponent<MenuManager>();
        HomeSceneManager home = Node("HomeSceneManager").AddComponent<HomeSceneManager>();
        DailyCoinsReward daily = Node("DailyCoinsReward").AddComponent<DailyCoinsReward>();
        daily.firstStartReward = 100;
        daily.possibleRewards = new List<int> { 50, 100, 150 };
        // This path depends on the shape that PopUp gives every popup:
        // PopUps/name/AnimationHolder/Body, with the popup itself hidden.
        GameObject namePopUp = canvas.Find("PopUps/PopUpEnterYourName").gameObject;
        Transform nameBody = namePopUp.transform.Find("AnimationHolder/Body");
        Button ok = nameBody.Find("ButtonOk").GetComponent<Button>();
        // The OK button gets two listeners: SaveName receives the input field's Text, and
        // ClosePopUpMenu receives the whole popup object.
        Host.Wire(ok.onClick, home, "SaveName", nameBody.Find("InputField/Text").GetComponent<Text>());
        Host.Wire(ok.onClick, menu, "ClosePopUpMenu", namePopUp);
        Coins(canvas);
        Button ad = ButtonNode("ButtonAD", canvas);
        // ButtonAD is added to the button's own object, and its AdClick is the listener.
        Host.Wire(ad.onClick, ad.gameObject.AddComponent<ButtonAD>(), "AdClick");
        Button play = ButtonNode("ButtonPlay", canvas);
        // The target scene is passed as the listener's argument.
        Host.Wire(play.onClick, menu, "LoadSceneWithComingTransition", "DressUpScene");
        Button leaderboard = ButtonNode("ButtonLeaderboard", canvas);
        GameObject leaderboardPopUp = canvas.Find("PopUps/PopUpLeaderboard").gameObject;
        Host.Wire(leaderboard.onClick, menu, "ShowPopUpMenu", leaderboardPopUp);
        // One click both shows the leaderboard popup and calls UpdatePlayerRanking on the
        // PopUpLeaderboard that Canvas put on the popup root.
        Host.Wire(leaderboard.onClick, leaderboardPopUp.GetComponent<PopUpLeaderboard>(), "UpdatePlayerRanking");
        // Shown by AndroidTool.UpdateVersion for the channels that have them.
        ButtonNode("KeFu", canvas).gameObject.SetActive(false);
        ButtonNode("MoreGame", canvas).gameObject.SetActive(false);
    }

    static void DressUpScene()
    {
        Transform canvas = Canvas();
        Coins(canvas);
        DressUpManager manager = Node("DressUpManager").AddComponent<DressUpManager>();
        // DressUpManager sits at the root, while its UI lives under Canvas/DressUp.
        Transform dressUp = Node("DressUp", canvas).transform;
        Transform scrollHolder = Node("ScrollHolder", dressUp).transform;
        scrollHolder.gameObject.AddComponent<Animator>();
        Transform content = ScrollView("SelectionScrollView", scrollHolder);
        // One selection cell: an Icon image, a hidden Chosen marker, the hidden lock badges and a
        // Button.
        GameObject cell = Node("Cell", content);
        Node("Icon", cell.transform).AddComponent<Image>();
        Node("Chosen", cell.transform, false);
        Badges(cell.transform);
        cell.AddComponent<Button>();
        Transform tabs = ScrollView("CategoryScrollView", scrollHolder);
        // Each tab is a button with a hidden Selected child, wired to the manager method that
        // opens its category.
        Tab(tabs, "DressCategory", manager, "OpenDressesCategory");
        Tab(tabs, "PantsCategory", manager, "OpenPantsCategory");
        Tab(tabs, "SkirtCategory", manager, "OpenSkirtsCategory");
        Tab(tabs, "ShirtCategory", manager, "OpenShirtsCategory");
        Tab(tabs, "ShoesCategory", manager, "OpenShoesCategory");
        // Both arrows scroll this same SelectionScrollView, which starts with both axes of its
        // normalised position at 1.
        ScrollRect selection = scrollHolder.Find("SelectionScrollView").GetComponent<ScrollRect>();
        selection.normalizedPosition = Vector2.one;
        ArrowScroller up = Node("ArrowUp", dressUp).AddComponent<ArrowScroller>();
        up.up = true;
        up.scroll = selection;
        ArrowScroller down = Node("ArrowDown", dressUp).AddComponent<ArrowScroller>();
        down.down = true;
        down.scroll = selection;
        Button hire = ButtonNode("ButtonHireStylist", dressUp);
        Host.Wire(hire.onClick, manager, "HireStylist");
        Transform girl = Node("Girl").transform;
        // These fields are filled through Set, which also reaches non-public fields. Each holder
        // gets two hidden meshes.
        Set(manager, "dressesHolder", Holder("Dresses", girl));
        Set(manager, "pantsHolder", Holder("Pants", girl));
        Set(manager, "skirtsHolder", Holder("Skirts", girl));
        Set(manager, "shirtsHolder", Holder("Shirts", girl));
        Set(manager, "shoesHolder", Holder("Shoes", girl));
        // Each category holds four items, with the lock pattern that Category sets.
        Set(manager, "dressesCategoryData", Category("Dresses"));
        Set(manager, "pantsCategoryData", Category("Pants"));
        Set(manager, "skirtsCategoryData", Category("Skirts"));
        Set(manager, "shirtsCategoryData", Category("Shirts"));
        Set(manager, "shoesCategoryData", Category("Shoes"));
        // FullParticle is an Animator object with two ParticleSystem children, handed over as a
        // Transform like the three single particles below.
        GameObject full = Node("FullParticle");
        full.AddComponent<Animator>();
        Node("Sparkles", full.transform).AddComponent<ParticleSystem>();
        Node("Stars", full.transform).AddComponent<ParticleSystem>();
        Set(manager, "fullParticle", full.transform);
        Set(manager, "pantsAndSkirtParticle", Particle("PantsAndSkirtParticle"));
        Set(manager, "shirtParticle", Particle("ShirtParticle"));
        Set(manager, "shoesParticle", Particle("ShoesParticle"));
    }

    static void HireStylist()
    {
        Transform canvas = Canvas();
        MenuManager menu = canvas.GetComponent<MenuManager>();
        Coins(canvas);
        MakeUpManager manager = Node("MakeUpManager").AddComponent<MakeUpManager>();
        // ScrollHolder sits under Canvas/MakeUpSalon and, as in the dress-up scene, carries an
        // Animator.
        Transform scrollHolder = Node("ScrollHolder", Node("MakeUpSalon", canvas).transform).transform;
        scrollHolder.gameObject.AddComponent<Animator>();
        // Only the tab view's Content is used here; the selection view gets no cells.
        ScrollView("SelectionScrollView", scrollHolder);
        Transform tabs = ScrollView("CategoryScrollView", scrollHolder);
        Tab(tabs, "EyeShadowCategory", manager, "OpenEyeShadowsCategory");
        Tab(tabs, "LipstickCategory", manager, "OpenLipsCategory");
        Tab(tabs, "BlushesCategory", manager, "OpenBlushesCategory");
        Tab(tabs, "EyeLinerCategory", manager, "OpenEyeLinersCategory");
        Tab(tabs, "EyeBrowscategory", manager, "OpenEyebrowsCategory");
        Tab(tabs, "EyeLashesCategory", manager, "OpenEyeLashesCategory");
        Tab(tabs, "LipGlossCategory", manager, "OpenLipGlossCategory");
        Tab(tabs, "EyeColorCategory", manager, "OpenEyeColorCategory");
        Tab(tabs, "FacePaintCategory", manager, "OpenFacePaintCategory");
        Transform tutorial = Node("MakeUpTutorial", canvas).transform;
        // Five tutorial hints, all created hidden.
        foreach (string hint in new[] { "EyeShadows", "Lips", "EyeLiners", "EyeBrows", "EyeLashes" })
        {
            Node(hint, tutorial, false);
        }
        Button next = ButtonNode("ButtonNext", canvas);
        // ButtonNext has two listeners: NextClicked on the manager, and the transition to
        // ChooseLocationScene.
        Host.Wire(next.onClick, manager, "NextClicked");
        Host.Wire(next.onClick, menu, "LoadSceneWithComingTransition", "ChooseLocationScene");

        // Prefabs are assets: kept under an inactive holder, so they are not part of what shows.
        Transform prefabs = Node("Prefabs", null, false).transform;
        // One plain choice prefab, whose Icon does not drag, fills eight of the manager's prefab
        // fields. The remover and the lip gloss each get their own prefab, with an Icon that
        // drags.
        GameObject choice = Choice("MakeUpChoice", prefabs, false);
        manager.makeUpRemover = Choice("MakeUpRemover", prefabs, true);
        manager.lipGlossChoicePrefab = Choice("LipGlossChoice", prefabs, true);
        manager.lipstickChoicePrefab = manager.eyeShadowChoicePrefab = manager.blushChoicePrefab = choice;
        manager.eyeLinerChoicePrefab = manager.eyeLashChoicePrefab = manager.facePaintChoicePrefab = manager.eyebrowChoicePrefab = manager.eyeColorChoice = choice;
        // Each palette holds four shades built by Pallete.
        manager.eyeShadowsPallete = Pallete("EyeShadows");
        manager.lipstickPallete = Pallete("Lipsticks");
        manager.blushesPallete = Pallete("Blushes");
        manager.eyeLinersPallete = Pallete("EyeLiners");
        manager.eyeBrowsPallete = Pallete("EyeBrows");
        manager.eyeLashesPallete = Pallete("EyeLashes");
        manager.eyeColorPallete = Pallete("EyeColors");
        manager.facePaintPallete = Pallete("FacePaints");
        // Every texture the manager receives here starts as a blank white 4x4 from Blank.
        manager.brush = Blank("Brush");
        manager.skinTex = Blank("Skin");
        manager.lipsMask = Blank("LipsMask");
        manager.lipsPattern = Blank("LipsPattern");
        manager.lipGlossTex = Blank("LipGloss");
        manager.eyeShadowsMask = Blank("EyeShadowsMask");
        manager.eyeShadowPatternMask = Blank("EyeShadowPatternMask");
        manager.eyeShadowPattern = Blank("EyeShadowPattern");
        manager.blushesMask = Blank("BlushesMask");
        manager.eyeLinersMask = Blank("EyeLinersMask");
        manager.facePaintMask = Blank("FacePaintMask");

        Transform girl = Node("Girl").transform;
        // The Head object carries both the SkinnedMeshRenderer and the MeshCollider stored in the
        // manager.
        GameObject head = Node("Head", girl);
        manager.smr = head.AddComponent<SkinnedMeshRenderer>();
        manager.collider = head.AddComponent<MeshCollider>();
        manager.eyesObject = Node("Eyes", girl);
        // The Eyes renderer gets a material first, so that the next line has a material to take
        // the eye texture.
        manager.eyesObject.AddComponent<SkinnedMeshRenderer>().material = Asset<Material>("EyesMaterial");
        manager.eyesObject.GetComponent<SkinnedMeshRenderer>().material.mainTexture = Blank("EyesBrown");
        // This scene builds its own Girl, with fresh Dresses and Shirts holders for the fields
        // filled through Set.
        Set(manager, "dressesHolder", Holder("Dresses", girl));
        Set(manager, "shirtsHolder", Holder("Shirts", girl));
    }

    static void ChooseLocationScene()
    {
        Transform canvas = Canvas();
        Coins(canvas);
        var manager = Node("LocationManager").AddComponent<ChoosePhotoshootingLocationManager>();
        manager.locations = new List<Sprite> { Asset<Sprite>("Beach"), Asset<Sprite>("City"), Asset<Sprite>("Studio") };
        // Prices line up with locations by index: Beach 0, City 300, Studio 500.
        manager.prices = new List<int> { 0, 300, 500 };
        manager.imageToChange = Node("Location", canvas).AddComponent<Image>();
        manager.priceText = Label("Price", canvas);
        Host.Wire(ButtonNode("ButtonNext", canvas).onClick, manager, "NextBG");
        Host.Wire(ButtonNode("ButtonPrev", canvas).onClick, manager, "PrevBG");
        Host.Wire(ButtonNode("ButtonChoose", canvas).onClick, manager, "ChooseLocation");
    }

    static void PhotoShootingScene()
    {
        Transform canvas = Canvas();
        // The path is Canvas/AnimationHolder/BottomUI/ChangeCamera; Icon starts shown and Icon2
        // starts hidden.
        Transform bottomUI = Node("BottomUI", Node("AnimationHolder", canvas).transform).transform;
        Transform changeCamera = Node("ChangeCamera", bottomUI).transform;
        Node("Icon", changeCamera).AddComponent<Image>();
        Node("Icon2", changeCamera, false).AddComponent<Image>();
        GameObject camera = Node("PhotoCamera");
        // PhotoCamera gets an Animator and AnimationEvents, with no wiring made here.
        camera.AddComponent<Animator>();
        camera.AddComponent<AnimationEvents>();
        // ButtonContest, under BottomUI, uses the MenuManager that Canvas added to load
        // ContestScene.
        Host.Wire(ButtonNode("ButtonContest", bottomUI).onClick, canvas.GetComponent<MenuManager>(), "LoadSceneWithComingTransition", "ContestScene");
    }

    static void ContestScene()
    {
        Transform canvas = Canvas();
        Coins(canvas);
        ContestManager manager = Node("ContestManager").AddComponent<ContestManager>();
        // Three blank rival textures.
        manager.otherGirls = new List<Texture> { Blank("RivalAnna"), Blank("RivalMia"), Blank("RivalLily") };
        GameObject contest = Node("Contest", canvas);
        manager.animator = contest.AddComponent<Animator>();
        var pictures = new List<RawImage>();
        // Builds Pic1 to Pic3, each a RawImage with a LikesHolder/Text label starting at "0" and a
        // hidden PlaceText. The three images then go into pic1 to pic3 in that order.
        for (int i = 1; i <= 3; i++)
        {
            GameObject pic = Node("Pic" + i, contest.transform);
            pictures.Add(pic.AddComponent<RawImage>());
            Label("Text", Node("LikesHolder", pic.transform).transform, "0");
            Label("PlaceText", pic.transform).gameObject.SetActive(false);
        }
        manager.pic1 = pictures[0];
        manager.pic2 = pictures[1];
        manager.pic3 = pictures[2];
    }

    /// <summary>
    /// "Canvas" with MenuManager and the popups, hidden, each under AnimationHolder/Body; every
    /// close button is wired in the scene.
    /// </summary>
    static Transform Canvas()
    {
        // Every scene calls this first, so each scene gets its own Canvas with a MenuManager and
        // the same set of popups.
        GameObject canvas = Node("Canvas");
        MenuManager menu = canvas.AddComponent<MenuManager>();
        Transform popUps = Node("PopUps", canvas.transform).transform;
        Transform body = PopUp("PopUpMessage", popUps);
        Label("Title", body);
        Label("Message", body);
        // Only PopUpMessage and PopUpLeaderboard get a wired close button here; the Yes and No
        // buttons of the two dialogs and the gift buttons are left unwired.
        Close(ButtonNode("ButtonOk", body), menu, body);
        foreach (string dialog in new[] { "PopUpDialog", "PopUpDialogNoCoins" })
        {
            body = PopUp(dialog, popUps);
            Label("Title", body);
            Label("Message", body);
            ButtonNode("ButtonYes", body);
            ButtonNode("ButtonNo", body);
        }
        // GiftsHolder sits under the gift popup's Body and holds the buttons Gift1 to Gift3.
        Transform gifts = Node("GiftsHolder", PopUp("PopUpGift", popUps)).transform;
        for (int i = 1; i <= 3; i++)
        {
            ButtonNode("Gift" + i, gifts);
        }
        body = PopUp("PopUpEnterYourName", popUps);
        GameObject field = Node("InputField", body);
        NameInput nameInput = field.AddComponent<NameInput>();
        // The field's Text child is both the NameInput's input and the key under which its
        // value-changed event is stored.
        nameInput.input = Label("Text", field.transform);
        nameInput.ok = ButtonNode("ButtonOk", body);
        // OK starts non-interactable. Player's type action sets this Text and then invokes the
        // event, which is wired to NameInput's ValueChanged.
        nameInput.ok.interactable = false;
        inputFields[nameInput.input] = new UnityEvent();
        Host.Wire(inputFields[nameInput.input], nameInput, "ValueChanged");
        body = PopUp("PopUpLeaderboard", popUps);
        // PopUpLeaderboard goes on the popup root rather than on Body; the root is the object that
        // HomeScene looks up for its leaderboard button.
        PopUpLeaderboard leaderboard = popUps.Find("PopUpLeaderboard").gameObject.AddComponent<PopUpLeaderboard>();
        leaderboard.rowsHolder = Node("Rows", body).transform;
        // Eight rows, Row0 to Row7, each with Place, Name and Score labels.
        for (int i = 0; i < 8; i++)
        {
            GameObject row = Node("Row" + i, leaderboard.rowsHolder);
            Label("Place", row.transform);
            Label("Name", row.transform);
            Label("Score", row.transform);
        }
        Close(ButtonNode("ButtonClose", body), menu, body);
        return canvas.transform;
    }

    static Transform PopUp(string name, Transform popUps)
    {
        // The popup root is created hidden, and the returned Body sits two levels below it. Close
        // and the lookups in HomeScene depend on this shape.
        Transform popUp = Node(name, popUps, false).transform;
        return Node("Body", Node("AnimationHolder", popUp).transform).transform;
    }

    static void Close(Button button, MenuManager menu, Transform body)
    {
        // Walks from Body up through AnimationHolder to the popup root, so ClosePopUpMenu receives
        // the same object that ShowPopUpMenu gets in HomeScene.
        Host.Wire(button.onClick, menu, "ClosePopUpMenu", body.parent.parent.gameObject);
    }

    static void Coins(Transform canvas)
    {
        GameObject coins = Node("Coins", canvas);
        // CurrencyHolder's text is a Text child that starts at "0".
        coins.AddComponent<CurrencyHolder>().text = Label("Text", coins.transform, "0");
    }

    static Transform ScrollView(string name, Transform parent)
    {
        GameObject view = Node(name, parent);
        view.AddComponent<ScrollRect>();
        // Returns the Content object at name/Viewport/Content, where cells and tabs are added.
        return Node("Content", Node("Viewport", view.transform).transform).transform;
    }

    static void Tab(Transform tabs, string name, Object manager, string open)
    {
        Button tab = ButtonNode(name, tabs);
        Node("Selected", tab.transform, false);
        Host.Wire(tab.onClick, manager, open);
    }

    static void Badges(Transform parent)
    {
        Node("LockedVideo", parent, false);
        Label("Text", Node("LockedCoins", parent, false).transform);
    }

    /// <summary>
    /// The one shape that every make-up choice and the remover share. Its Button is switched off:
    /// a click reaches it through DraggableMakeUpChoice. The Icon of the remover and of the lip gloss
    /// drags from the start; a choice's brush drags once its shade is chosen.
    /// </summary>
    static GameObject Choice(string name, Transform prefabs, bool iconDrags)
    {
        GameObject choice = Node(name, prefabs);
        choice.AddComponent<Button>().enabled = false;
        DraggableMakeUpChoice draggable = choice.AddComponent<DraggableMakeUpChoice>();
        GameObject icon = Node("Icon", choice.transform);
        icon.AddComponent<Image>();
        Draggable(icon, draggable, iconDrags);
        Node("Selected", choice.transform, false);
        // Brush and LipstickBody each get a Color image and an ItemDrag that starts not draggable.
        foreach (string part in new[] { "Brush", "LipstickBody" })
        {
            GameObject body = Node(part, choice.transform);
            Node("Color", body.transform).AddComponent<Image>();
            Draggable(body, draggable, false);
        }
        Badges(choice.transform);
        return choice;
    }

    static void Draggable(GameObject part, DraggableMakeUpChoice choice, bool draggable)
    {
        // Every dragged part reports the end of its drag to the owning DraggableMakeUpChoice
        // through EndDrag. Each part also gets a raySource child.
        ItemDrag drag = part.AddComponent<ItemDrag>();
        drag.isDraggable = draggable;
        Host.Wire(drag.onEndDrag, choice, "EndDrag");
        Node("raySource", part.transform);
    }

    /// <summary>Two unlocked entries, one locked behind a video, one behind coins.</summary>
    static MakeUpPallete Pallete(string name)
    {
        var pallete = ScriptableObject.CreateInstance<MakeUpPallete>();
        pallete.name = name;
        pallete.makeupChoices = new List<MakeUpChoice>();
        Color[] colors = { new Color(0.8f, 0.2f, 0.3f), new Color(0.3f, 0.5f, 0.9f), new Color(0.6f, 0.3f, 0.7f), new Color(0.9f, 0.6f, 0.2f) };
        for (int i = 0; i < colors.Length; i++)
        {
            var choice = new MakeUpChoice();
            choice.color = colors[i];
            choice.icon = Asset<Sprite>(name + "Icon" + i);
            choice.texture = Blank(name + i);
            // Shades 0 and 1 are unlocked but still carry LockType.Coins with price 0. Shade 2 is
            // LockType.Ad with price 0, and shade 3 is LockType.Coins with price 150.
            choice.Locked = i >= 2;
            choice.lockType = i == 2 ? LockType.Ad : LockType.Coins;
            choice.price = i == 3 ? 150 : 0;
            pallete.makeupChoices.Add(choice);
        }
        return pallete;
    }

    /// <summary>
    /// Item 0 (the default) and item 1 unlocked, item 2 locked behind a video, item 3 behind
    /// 250 coins; each category's holder has two meshes.
    /// </summary>
    static Category Category(string name)
    {
        var category = ScriptableObject.CreateInstance<Category>();
        category.name = name;
        category.items = new List<DressUpItem>();
        for (int i = 0; i < 4; i++)
        {
            var item = new DressUpItem();
            // indexOfMesh alternates 0, 1, 0, 1, matching the two meshes that each Holder creates.
            item.indexOfMesh = i % 2;
            item.isDefault = i == 0;
            item.icon = Asset<Sprite>(name + "Icon" + i);
            item.material = Asset<Material>(name + "Material" + i);
            item.Locked = i >= 2;
            item.lockType = i == 2 ? DressUpItem.LockType.Video : DressUpItem.LockType.Coins;
            // The unlocked items 0 and 1 also carry LockType.Coins, with 0 coins.
            item.coins = i == 3 ? 250 : 0;
            category.items.Add(item);
        }
        return category;
    }

    static Transform Holder(string name, Transform girl)
    {
        Transform holder = Node(name, girl).transform;
        for (int i = 0; i < 2; i++)
        {
            // Both meshes start hidden.
            Node(name + "Mesh" + i, holder, false).AddComponent<SkinnedMeshRenderer>();
        }
        return holder;
    }

    static Transform Particle(string name)
    {
        GameObject particle = Node(name);
        particle.AddComponent<ParticleSystem>();
        return particle.transform;
    }

    static NameAndScore Rival(string name, int score)
    {
        var rival = new NameAndScore();
        rival.name = name;
        rival.score = score;
        return rival;
    }

    static GameObject Node(string name, Transform parent = null, bool active = true)
    {
        var node = new GameObject(name);
        // A null parent leaves the node at the root; passing false keeps its local position rather
        // than its world position.
        node.transform.SetParent(parent, false);
        // An inactive node hides its subtree, which is how the popups, badges and prefab holder
        // stay out of sight.
        node.SetActive(active);
        return node;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Node(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button ButtonNode(string name, Transform parent)
    {
        return Node(name, parent).AddComponent<Button>();
    }

    static T Asset<T>(string name) where T : Object, new()
    {
        // Only types with a parameterless constructor qualify, and the asset gets nothing but its
        // name here.
        var asset = new T();
        asset.name = name;
        return asset;
    }

    /// <summary>Missing art: a blank white 4x4 texture.</summary>
    static Texture2D Blank(string name)
    {
        var texture = new Texture2D(4, 4, TextureFormat.ARGB32, false);
        texture.name = name;
        // The 16 white pixels fill all of the 4x4 texture.
        texture.SetPixels(Enumerable.Repeat(new Color(1, 1, 1, 1), 16).ToArray());
        return texture;
    }

    /// <summary>Sets a serialised field, private ones too, as the scene file does.</summary>
    static void Set(object target, string field, object value)
    {
        // A field name that does not exist makes GetField return null, and SetValue then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
