/*
 * Builds every scene in code and registers each builder in Engine.Scenes under its scene name, so
 * loading a name runs its builder. Add wraps each builder around a fresh root, and Make places new
 * objects under that root unless given a parent. Set reaches private fields by reflection. Fill
 * then adds a child for each serialized UI field still empty, so any Set on such a field has to
 * run before Fill.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The host's part: builds each scene's objects under an inactive root, wired as the Inspector would, then activates it.
public static class Scenes
{
    /// <summary>
    /// Root of the scene being built. Make falls back to it, so Make fails with a null root until
    /// some builder has run.
    /// </summary>
    static GameObject root;

    public static void Register()
    {
        Add("Lobby", Lobby);
        Add("InGameVoyage", Voyage);
        Add("InGameBodyShop", BodyShop);
        Add("Store", Store);
        Add("Ending", Ending);
    }

    /// <summary>
    /// Registering a name again replaces its builder, and each load of a scene makes a new root.
    /// </summary>
    static void Add(string name, Action build) => Engine.Scenes[name] = () =>
    {
        Console.WriteLine("scene " + name);
        root = new GameObject(name);
        // While the root is off, components added under it are not enabled, because AddComponent
        // enables a MonoBehaviour only when its object is active in the hierarchy. None of them
        // therefore runs before every field is set.
        root.SetActive(false);
        build();
        root.SetActive(true);
    };

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent ?? root.transform, false);
        go.transform.position = new Vector3(x, y);
        return go;
    }

    // A serialized field, private ones and those of base classes included.
    static FieldInfo Field(object target, string name)
    {
        // Using DeclaredOnly while walking up the base types is what reaches private fields
        // declared in a base class. A name found on no class walks past object to a null type and
        // throws NullReferenceException.
        for (Type t = target.GetType(); ; t = t.BaseType)
            if (t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is FieldInfo f)
                return f;
    }

    static void Set(object target, string field, object value) => Field(target, field).SetValue(target, value);
    /// <summary>
    /// A field holding another type throws InvalidCastException.
    /// </summary>
    static T Get<T>(object target, string field) => (T)Field(target, field).GetValue(target);

    // Fills each UI field left empty with a new child named after the field; damaged-part images start hidden.
    static void Fill(Component c)
    {
        for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                Type type = f.FieldType;
                // Skipped fields are private ones without SerializeField, ones already holding a
                // live object, and ones of any type other than Text, Image, Button, GameObject or
                // Transform.
                if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(c) is UnityEngine.Object o && o
                    || !(type == typeof(Text) || type == typeof(Image) || type == typeof(Button) || type == typeof(GameObject) || type == typeof(Transform)))
                    continue;
                GameObject go = Make(f.Name, c.transform);
                if (type == typeof(Text)) f.SetValue(c, go.AddComponent<Text>());
                else if (type == typeof(Button)) f.SetValue(c, go.AddComponent<Button>());
                else if (type == typeof(Transform)) f.SetValue(c, go.transform);
                else
                {
                    Image image = go.AddComponent<Image>();
                    // Image and GameObject fields both come here and both get an Image child.
                    // Text, Button and Transform children stay active whatever their name.
                    f.SetValue(c, type == typeof(Image) ? image : go);
                    go.SetActive(!f.Name.EndsWith("_Damage"));
                }
            }
    }

    static Button MakeButton(string name, Action onClick)
    {
        var button = Make(name).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static void Sound()
    {
        var go = Make("SoundManager");
        go.AddComponent<AudioSource>();
        go.AddComponent<SoundManager>().soundExplosion = new AudioClip("soundExplosion");
    }

    static void Lobby()
    {
        var lobby = Make("LobbyController").AddComponent<LobbyController>();
        MakeButton("Start", lobby.StartButtonClick);
        Sound();
    }

    static void Voyage()
    {
        Sound();
        var ship = Make("Ship", tag: "Player");
        var shipAnimator = ship.AddComponent<Animator>();
        ship.AddComponent<BoxCollider2D>();
        Fill(ship.AddComponent<PlayerController>());

        var game = Make("GameController", tag: "GameController").AddComponent<GameController>();
        var deleteLine = Make("DeleteLine", y: -6).transform;
        // Keeping Prefabs off keeps every template inactive in the hierarchy. Each template's own
        // activeSelf is true, though, and Instantiate copies activeSelf, so a copy placed under an
        // active parent is live.
        var prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        // Each triple is a GameController field, the template's name and its tag. Look lists
        // objects tagged Item or Enemy with their positions.
        foreach (var (field, name, tag) in new[] {
            ("lack1", "Rack1", "Enemy"), ("lack2", "Rack2", "Enemy"), ("shark", "Shark", "Enemy"), ("whale", "Whale", "Enemy"),
            ("flyingFish", "FlyingFish", "Enemy"), ("mermaid", "Mermaid", "Enemy"), ("ghost", "Ghost", "Enemy"),
            ("oar", "Oar", "Item"), ("sail", "Sail", "Item"), ("shipHandle", "ShipHandle", "Item"), ("window", "Window", "Item"), ("kit", "Kit", "Item") })
        {
            var prefab = Make(name, prefabs.transform, tag: tag);
            // Every template gets the delete line at y -6.
            Set(prefab.AddComponent<ItemController>(), "enemyDeletePositionY", deleteLine);
            prefab.AddComponent<BoxCollider2D>().isTrigger = true;
            Set(game, field, prefab);
        }
        // Setting these before Fill(game) keeps Fill from replacing them, since Fill only fills
        // fields that are still empty. The create line is at y 6 and spans x -2.5 to 2.5.
        Set(game, "itemAndEnemyPool", Make("Pool").transform);
        Set(game, "itemAndEnemyCreatePositionY", Make("CreateLine", y: 6).transform);
        Set(game, "itemAndEnemyCeatePositionLeftX", Make("CreateLeft", x: -2.5f, y: 6).transform);
        Set(game, "itemAndEnemyCreatePositionRightX", Make("CreateRight", x: 2.5f, y: 6).transform);
        Set(game, "shipPlayer", ship);
        Set(game, "playerAnimator", shipAnimator);

        var bodyShop = Make("BodyShop");
        bodyShop.AddComponent<BodyShopCollision>();
        bodyShop.AddComponent<BoxCollider2D>();
        Set(game, "bodyShop", bodyShop);
        Fill(game);
        // These Text and Button fields hold objects only because Fill(game) created them just
        // above.
        Get<Text>(game, "gameOverText").text = "GAME OVER";
        Get<Button>(game, "resetButton").onClick.AddListener(game.GoLobby);
        Get<Button>(game, "exitButton").onClick.AddListener(game.ExitClickButton);

        // The map ship starts on the MapStart marker at (7, -3), and the markers climb in steps of
        // 2 to the goal at (7, 3).
        var map = Make("MapShip", x: 7, y: -3).AddComponent<MapShipController>();
        Set(map, "mapStartPosition", Make("MapStart", x: 7, y: -3).transform);
        Set(map, "mapStage1Position", Make("MapStage1", x: 7, y: -1).transform);
        Set(map, "mapStage2Position", Make("MapStage2", x: 7, y: 1).transform);
        Set(map, "mapGoalPosition", Make("MapGoal", x: 7, y: 3).transform);
        Set(map, "bodyShop", bodyShop.transform);
        Set(map, "player", ship.transform);
    }

    static void BodyShop()
    {
        var shop = Make("InGameBodyShopController").AddComponent<InGameBodyShopController>();
        Fill(shop);
        // Button names are what the click command looks up; for example, click Store calls
        // StoreClick.
        MakeButton("Store", shop.StoreClick);
        MakeButton("Voyage", shop.VoyageClick);
        MakeButton("OarRepair", shop.OarRepair);
        MakeButton("SailRepair", shop.sailRepair);
        MakeButton("ShipHandleRepair", shop.shipHandleRepair);
        MakeButton("WindowRepair", shop.windowRepair);
        MakeButton("Quit", shop.Quit);
    }

    static void Store()
    {
        MakeButton("Back", Make("StoreController").AddComponent<StoreController>().BackButton);
        Fill(Make("StateManager").AddComponent<StateManager>());
        foreach (string owner in new[] { "Shop", "Player" })
        {
            var list = Make(owner + "List", tag: owner);
            list.AddComponent<ScrollRect>().verticalScrollbar = Make("Scrollbar", list.transform).AddComponent<Scrollbar>();
            var contents = Make("Contents", list.transform);
            // Adding a RectTransform replaces the object's Transform, keeping its position, parent
            // and children.
            contents.AddComponent<RectTransform>();
            contents.AddComponent<GridLayoutGroup>();
            // The rows parent is off, so the row templates stay inactive and are hidden from Look,
            // click and point.
            var rows = Make(owner + "Rows", list.transform);
            rows.SetActive(false);
            var prefabs = new GameObject[4];
            int i = 0;
            // Four parts fill the four slots of prefabs. Each row is named owner plus part, such
            // as ShopOar, and gets its price, such as 30 for an Oar.
            foreach (var (part, type, price) in new[] { ("Oar", typeof(Oar), 30), ("Sail", typeof(Sail), 40), ("Handle", typeof(Handle), 20), ("Window", typeof(Window), 10) })
            {
                prefabs[i] = Make(owner + part, rows.transform);
                prefabs[i].AddComponent<Button>();
                var item = (Item)prefabs[i++].AddComponent(type);
                Set(item, "price", price);
                Fill(item);
                item.ItemName = part;
            }
            var itemList = list.AddComponent<ItemList>();
            itemList.contents = contents;
            Set(itemList, "prefabs", prefabs);
        }
    }

    static void Ending()
    {
        var ending = Make("EndingControlloer").AddComponent<EndingControlloer>();
        ending.ending = new Sprite("ending");
        Fill(ending);
        MakeButton("Lobby", ending.LobbyClickButton);
        MakeButton("Exit", ending.ExitClickButton);
    }
}
