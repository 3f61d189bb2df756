// The scenes, built from the project's classes in place of the engine's scene files: every public
// field is wired as the scene would hold it. Art is a blank placeholder (empty Sprites).
using System.Collections.Generic;
using System.Linq;
using TalroDor.VSRATE;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu and Arena are registered as scene builders. Each runs inside EngineLoop.LoadNow at the end
/// of a frame, after the old root objects are destroyed. What it makes is woken on the next
/// RunFrame, which calls Awake and OnEnable only on objects that are active in the hierarchy.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Seven names for the seven cars. Their order gives the garage buttons carButton0 to
    /// carButton6, and it matches the seven-element car arrays built with Many.
    /// </summary>
    static readonly string[] carNames = { "Spook", "Macho", "Bumble", "Hound", "Rover", "Redneck", "Big Momma" };

    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        // Every object gets a RectTransform, so UI and world objects are made the same way. A null
        // parent leaves the object at the root, and roots are what the next scene load destroys.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent?.transform);
        // An inactive object is skipped by RunFrame's waking and by Host's lookups and Show until
        // something makes it active.
        go.SetActive(active);
        return go;
    }

    static T Make<T>(string name, GameObject parent, bool active = true) where T : Component
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    static GameObject[] Many(string name, GameObject parent, int count, bool active = false)
    {
        // Names are suffixed from 0 to count - 1, and the objects start hidden by default. For
        // example, Many("menuCar", null, 7) gives menuCar0 to menuCar6, all inactive.
        return Enumerable.Range(0, count).Select(i => Make(name + i, parent, active)).ToArray();
    }

    static Text Label(string name, GameObject parent, string text)
    {
        Text label = Make<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>A button whose first child is its label.</summary>
    static Button Press(string name, GameObject parent, string text)
    {
        Button button = Make<Button>(name, parent);
        // The label must be the button's first child, because LabelOf reads child 0. Locked adds
        // the lock image only after it, as child 1.
        Label(name + "Text", button.gameObject, text);
        return button;
    }

    static Text LabelOf(Button button)
    {
        return button.transform.GetChild(0).GetComponent<Text>();
    }

    /// <summary>A locked level button: it can't be pressed, its label is off and its second child is the lock.</summary>
    static Button Locked(string name, GameObject parent, string text, bool interactable)
    {
        Button button = Press(name, parent, text);
        button.interactable = interactable;
        // The label is disabled together with the button, so a locked level shows no number, and
        // Show leaves it out.
        LabelOf(button).enabled = interactable;
        Make<Image>(name + "Lock", button.gameObject);
        return button;
    }

    static StarsController Stars(string name, GameObject parent, int count)
    {
        StarsController stars = Make<StarsController>(name, parent);
        // Each star Image is a child of the controller, named after it with an index, for example
        // duelStars0 with children duelStars00 to duelStars02.
        stars.stars = Enumerable.Range(0, count).Select(i => Make<Image>(name + i, stars.gameObject)).ToArray();
        return stars;
    }

    static Sprite[] Sprites(int count)
    {
        return Enumerable.Range(0, count).Select(i => new Sprite()).ToArray();
    }

    static Collider Trigger(GameObject go)
    {
        // Marked as a trigger so that OnTriggerEnter handlers apply. In this host those handlers
        // are reached only through Host's ram and meteor commands.
        Collider collider = go.AddComponent<Collider>();
        collider.isTrigger = true;
        return collider;
    }

    static void Wire(object target, string field, object value)
    {
        // Sets a public instance field chosen by a name built at run time, for example "up" + 1 +
        // "Text" becomes up1Text. A name that is not a public field makes GetField return null,
        // and the call then throws.
        target.GetType().GetField(field).SetValue(target, value);
    }

    public static void Menu()
    {
        // Made first, so it is the earliest entry in EngineLoop.objects, and its Awake runs before
        // any other behaviour's in the first frame.
        Make<PlayerData>("PlayerData", null);
        CameraRotation cameraRotation = Make<CameraRotation>("MenuCamera", null);
        cameraRotation.gameObject.AddComponent<Camera>();
        cameraRotation.speed = 30;
        GameObject canvas = Make("canvas", null);
        MenuManager menu = Make<MenuManager>("MenuManager", canvas);
        Make<URLButton>("URLButton", canvas);

        GameObject start = Make("start", canvas);
        // The start button carries both ChooseNextMenu and a Button. The steering and mode choices
        // it uses start hidden.
        ChooseNextMenu choose = Make<ChooseNextMenu>("startButton", start);
        choose.gameObject.AddComponent<Button>();
        choose.chooseSteering = Make("steering", canvas, false);
        foreach (string steering in new[] { "wheel", "tilt", "arrows" })
            Press(steering, choose.chooseSteering, steering);
        choose.chooseMenu = Make("modes", canvas, false);
        foreach (string mode in new[] { "campaign", "training", "duel", "championship" })
            Press(mode, choose.chooseMenu, mode);

        ScrollLvls scroll = Make<ScrollLvls>("levels", canvas);
        scroll.lvlsHolder = Make("levelHolder", scroll.gameObject);
        scroll.leftButton = Press("levelsLeft", scroll.gameObject, "<").gameObject;
        scroll.rightButton = Press("levelsRight", scroll.gameObject, ">").gameObject;
        // Range(1, 40) gives levels 1 to 40. Every one starts locked, with its number label
        // disabled.
        menu.lvl_buttons = Enumerable.Range(1, 40).Select(i => Locked("level" + i, scroll.lvlsHolder, i.ToString(), false)).ToArray();

        GameObject duels = Make("duels", canvas);
        // Seven duel buttons start pressable, each with three stars. The five championship buttons
        // below get five stars each.
        menu.VS_lvl_buttons = Enumerable.Range(0, 7).Select(i => Locked("duel" + i, duels, "duel " + (i + 1), true)).ToArray();
        menu.VSstras = menu.VS_lvl_buttons.Select((b, i) => Stars("duelStars" + i, b.gameObject, 3)).ToArray();
        menu.enemyNames = new[] { "Rusty", "Bulldozer", "Crusher", "Wrecker", "Hammer", "Tank", "Boss" };
        GameObject championships = Make("championships", canvas);
        menu.Cempionat_lvl_buttons = Enumerable.Range(0, 5).Select(i => Locked("championship" + i, championships, "championship " + (i + 1), true)).ToArray();
        menu.ChempiStars = menu.Cempionat_lvl_buttons.Select((b, i) => Stars("championshipStars" + i, b.gameObject, 5)).ToArray();

        // The seven menu cars are hidden roots, and the same array serves as both cars and
        // inUICars.
        menu.cars = Many("menuCar", null, 7);
        menu.inUICars = menu.cars;
        // Each menu car gets five part arrays (fB, rb, Upb, lb, Rb), each holding three hidden
        // pieces, for example menuCar0fB0 to menuCar0fB2.
        menu.elementsInMeny = menu.cars.Select(car =>
        {
            ElementsInMeny parts = car.AddComponent<ElementsInMeny>();
            foreach (string part in new[] { "fB", "rb", "Upb", "lb", "Rb" })
                Wire(parts, part, Many(car.name + part, car, 3));
            return parts;
        }).ToArray();
        menu.loadingScreen = Make("loading", canvas, false);
        Label("loadingText", menu.loadingScreen, "LOADING...");
        menu.warningWindow = Make("warning", canvas, false);
        Label("warningText", menu.warningWindow, "WIN MORE TO OPEN THIS LEVEL");
        // The start panel is the one visible at first. The garage panel starts hidden and receives
        // GarageMenu in Garage below.
        menu.startMenu = start;
        menu.garageMenu = Make("garage", canvas, false);

        // Garage is built first because Shop needs its GarageMenu.
        GarageMenu garage = Garage(menu, cameraRotation);
        Shop(canvas, garage);
    }

    static GarageMenu Garage(MenuManager menu, CameraRotation cameraRotation)
    {
        GameObject panel = menu.garageMenu;
        // The GarageMenu sits on the hidden garage panel, so RunFrame does not wake it until the
        // panel becomes active.
        GarageMenu garage = panel.AddComponent<GarageMenu>();
        garage.menuManager = menu;
        garage.camRot = cameraRotation;
        garage.carButtosHolder = Make("carButtons", panel);
        garage.carsButtons = carNames.Select((name, i) => Press("carButton" + i, garage.carButtosHolder, name).gameObject).ToArray();
        garage.LeftButton = Press("garageLeft", panel, "<").gameObject;
        garage.RigthButton = Press("garageRight", panel, ">").gameObject;
        garage.cars = Many("garageCar", panel, 7);
        garage.Stats1 = Make<Slider>("durability", panel);
        garage.Stats1.maxValue = 1000;
        garage.up1Text = Label("durabilityText", panel, "");
        garage.carName = Label("garageCarName", panel, "");
        garage.goldText = Label("garageGold", panel, "");
        // Upgrade prices, one per tier: 420, 1050 and 2380.
        garage.priseForeUp = new[] { 420, 1050, 2380 };
        garage.driveButton = Press("drive", panel, "DRIVE").gameObject;
        garage.earnButton = Press("garageEarn", panel, "+50");
        // Three blank sprites per part, one for each tier.
        garage.FrontSprite = Sprites(3);
        garage.BokaSprite = Sprites(3);
        garage.RearSprite = Sprites(3);
        garage.TopSprite = Sprites(3);
        garage.noOneSprite = new Sprite();
        string[] parts = { "front", "sides", "rear", "top" };
        // For i from 1 to 4, the part named parts[i - 1] gets a button whose own Image is wired to
        // up{i}ButtonImage. For example, i = 3 wires "rear" to up3ButtonImage.
        for (int i = 1; i <= 4; i++)
        {
            Button part = Press(parts[i - 1], panel, parts[i - 1]);
            Wire(garage, "up" + i + "ButtonImage", part.gameObject.AddComponent<Image>());
        }
        garage.UpgradeCanvas = Make("upgrade", panel, false);
        // Each of the three tiers in the hidden upgrade panel is an Image holding a picture, a
        // name label and a buy button. These are wired to up{i}menu, up{i}image, up{i}text,
        // up{i}button and up{i}buttonText.
        for (int i = 1; i <= 3; i++)
        {
            Image tier = Make<Image>("tier" + i, garage.UpgradeCanvas);
            Wire(garage, "up" + i + "menu", tier);
            Wire(garage, "up" + i + "image", Make<Image>("tier" + i + "Image", tier.gameObject));
            Wire(garage, "up" + i + "text", Label("tier" + i + "Name", tier.gameObject, "tier " + i));
            Button buy = Press("tier" + i + "Button", tier.gameObject, "");
            Wire(garage, "up" + i + "button", buy);
            Wire(garage, "up" + i + "buttonText", LabelOf(buy));
        }
        return garage;
    }

    static void Shop(GameObject canvas, GarageMenu garage)
    {
        // The shop panel starts hidden under the canvas, so none of its children are shown or
        // woken until it is made active.
        GameObject panel = Make("shop", canvas, false);
        ShopMenu shop = panel.AddComponent<ShopMenu>();
        shop.garageMenu = garage;
        shop.cars = Many("shopCar", panel, 7);
        shop.leftButton = Press("shopLeft", panel, "<").gameObject;
        shop.rightButton = Press("shopRight", panel, ">").gameObject;
        shop.youBuyAllCarText = Label("allBought", panel, "YOU BOUGHT ALL CARS").gameObject;
        shop.buyButton = Press("buy", panel, "");
        // buyButton, buyButtonGO and buyText all refer to the same button: the component, its
        // object and its label.
        shop.buyButtonGO = shop.buyButton.gameObject;
        shop.buyText = LabelOf(shop.buyButton);
        shop.goldText = Label("shopGold", panel, "");
        shop.carName = Label("shopCarName", panel, "");
        string[] stats = { "Durability", "Power", "Speed", "Handling" };
        // Four sliders ranged 0 to 1000, each with a text. For example, i = 2 makes shopPower,
        // wired to Stats2, and shopPowerText, wired to up2Text.
        for (int i = 1; i <= 4; i++)
        {
            Slider slider = Make<Slider>("shop" + stats[i - 1], panel);
            slider.maxValue = 1000;
            Wire(shop, "Stats" + i, slider);
            Wire(shop, "up" + i + "Text", Label("shop" + stats[i - 1] + "Text", panel, ""));
        }
        shop.toGarageButton = Press("toGarage", panel, "TO GARAGE").gameObject;
        shop.earnButton = Press("shopEarn", panel, "+50");
    }

    public static void Arena()
    {
        // The arena makes its own PlayerData first, so its Awake runs before the GameManager's.
        Make<PlayerData>("PlayerData", null);
        GameManager game = Make<GameManager>("GameManager", null);
        game.CarElementsHolder = Make("CarElementsHolder", null);
        game.RCCcamGO = Make("camera", null);
        game.RCCcamGO.AddComponent<Camera>();
        game.RCCcam = game.RCCcamGO.AddComponent<RCCCarCamera>();
        // CarHP.Stat places each car between these bounds as min + (max - min) * stat / 1000. A
        // Speed of 500 gives maxspeed 100 + 100 * 500 / 1000 = 150 and engineTorque 1000 + 2000 *
        // 500 / 1000 = 2000.
        game.min_maxSpeed = 100;
        game.max_maxSpeed = 200;
        game.min_Tongle = 1000;
        game.max_Tongle = 3000;
        game.min_DownForse = 10;
        game.max_DownForse = 50;
        game.min_Brake = 1000;
        game.max_Brake = 3000;
        game.min_Angle = 20;
        game.max_Angle = 45;
        game.damageMulnipl = 0.01f;
        game.nameStrings = new[] { "Rusty", "Bulldozer", "Crusher", "Wrecker", "Hammer", "Tank", "Boss", "Spike", "Grinder", "Blaze" };

        GameObject canvas = Make("canvas", null);
        GameObject hud = game.RssCanvas = Make("hud", canvas);
        game.pauseButton = Press("pause", hud, "PAUSE").gameObject;
        game.playerHPBar = Make<Slider>("playerHP", hud);
        // Seven hidden enemy bars. Each carries a Slider and a name label with the same index, so
        // enemyName3 belongs to enemyBar3.
        game.enemiSliders = Many("enemyBar", hud, 7);
        game.enemiSlidersSliders = game.enemiSliders.Select(bar => bar.AddComponent<Slider>()).ToArray();
        game.enemyTexts = game.enemiSliders.Select((bar, i) => Label("enemyName" + i, bar, "")).ToArray();
        game.LB = Press("LB", hud, "<").gameObject;
        game.RB = Press("RB", hud, ">").gameObject;
        game.whell = Make<Image>("wheel", hud).gameObject;
        // The killButton component sits on this button and is not stored on the GameManager.
        Press("killButton", hud, "KILL ALL").gameObject.AddComponent<killButton>();
        // Each menu starts hidden, and its buttons are named menu plus label, for example
        // winMenuNEXT and loseMenuRETRY.
        game.pauseMenu = Panel("pauseMenu", canvas, "RESUME", "RETRY", "MENU");
        game.winMenu = Panel("winMenu", canvas, "NEXT", "RETRY", "UPGRADE", "MENU");
        // winText is added after the buttons, so it is the win menu's last child.
        game.winText = Label("winText", game.winMenu, "");
        game.loseMenu = Panel("loseMenu", canvas, "RETRY", "UPGRADE", "MENU");
        Label("loseText", game.loseMenu, "YOU LOSE");
        game.LoardingImage = Make("loading", canvas, false);
        Label("loadingText", game.LoardingImage, "LOADING...");
        RateUs(canvas);

        SpavnManager spavn = game.spavnManagerScript = Make<SpavnManager>("SpavnManager", null);
        spavn.gameManagerScript = game;
        // Eight active spawn points on a circle of radius 20, spaced 45 degrees apart, each facing
        // the centre. For example, i = 2 gives an angle of pi / 2 and a position of about (20, 0,
        // 0), facing along (-20, 0, 0).
        spavn.spavnPoints = Many("spawnPoint", spavn.gameObject, 8, true).Select((point, i) =>
        {
            double angle = i * System.Math.PI / 4;
            point.transform.position = new Vector3(20 * (float)System.Math.Sin(angle), 0, 20 * (float)System.Math.Cos(angle));
            point.transform.forward = Vector3.zero - point.transform.position;
            return point.transform;
        }).ToArray();
        // The prefab holder is inactive, so the cars inside it are never woken. Copies made by
        // Clone get no parent and keep each part's activeSelf, so the copies run while the
        // originals stay dormant.
        GameObject prefabs = Make("prefabs", null, false);
        spavn.PlayersCars = Enumerable.Range(0, 7).Select(i => Car("playerCar" + i, prefabs)).ToArray();
        spavn.EnemyCars = Enumerable.Range(0, 7).Select(i => Car("enemyCar" + i, prefabs)).ToArray();

        ElementsManagaer elements = game.elementManagerScript = Make<ElementsManagaer>("ElementsManagaer", null);
        // Nine hidden debris pieces, each with a Rigidbody. elementsRB[i] belongs to
        // elementMass[i].
        elements.elementMass = Many("debris", elements.gameObject, 9);
        elements.elementsRB = elements.elementMass.Select(piece => piece.AddComponent<Rigidbody>()).ToArray();
        elements.speed = 300;

        MeteoriteController meteors = game.meteoriteController = Make<MeteoriteController>("MeteoriteController", null);
        meteors.spavnPoint = Make("meteorSpawn", meteors.gameObject).transform;
        // Meteors start from 60 units up and 60 back along -z.
        meteors.spavnPoint.position = new Vector3(0, 60, -60);
        meteors.location = Make("meteorTarget", meteors.gameObject).transform;
        meteors.meteorFly = Make<AudioSource>("meteorFly", meteors.gameObject);
        // Three hidden meteors. Each is tagged Meteor and has a Meteorite with an empty Cars list,
        // a Rigidbody and a trigger collider.
        meteors.meteorsList = new List<GameObject>(Many("meteor", meteors.gameObject, 3));
        foreach (GameObject meteor in meteors.meteorsList)
        {
            meteor.tag = "Meteor";
            Meteorite meteorite = meteor.AddComponent<Meteorite>();
            meteorite.Cars = new List<GameObject>();
            meteorite.meteoriteController = meteors;
            meteor.AddComponent<Rigidbody>();
            Trigger(meteor);
        }
        // The ground is a root trigger. Host's meteor command hands the meteor's collider to it.
        meteorSound ground = Make<meteorSound>("ground", null);
        Trigger(ground.gameObject);
        ground.meteorDown = Make<AudioSource>("meteorDown", ground.gameObject);
    }

    static GameObject Panel(string name, GameObject canvas, params string[] buttons)
    {
        // The panel is hidden, and each of its buttons is labelled with the given text.
        GameObject panel = Make(name, canvas, false);
        foreach (string button in buttons)
            Press(name + button, panel, button);
        return panel;
    }

    static void RateUs(GameObject canvas)
    {
        // RateUsManager.window is a static field that takes this scene's window. The window is
        // active only if RateUsIsVisible is true while the scene is built.
        GameObject window = RateUsManager.window = Make("rateUs", canvas, RateUsManager.RateUsIsVisible());
        window.AddComponent<GraphicIgnoreRaycast>();
        Press("rateClose", window, "X").gameObject.AddComponent<ButtonClose>();
        Press("rateStore", window, "RATE US").gameObject.AddComponent<ButtonRateUs>();
        Press("rateEmail", window, "SEND EMAIL").gameObject.AddComponent<ButtonSendEmail>();
        Button show = Press("rateShow", canvas, "");
        // The show button sits on the canvas outside the window, and its label is handed to
        // ButtonShowRatingWindows.
        show.gameObject.AddComponent<ButtonShowRatingWindows>().text = LabelOf(show);
        StarsManager stars = Make<StarsManager>("rateStars", window);
        // Five active stars, each holding an Image.
        stars.stars = Many("rateStar", stars.gameObject, 5, true);
        foreach (GameObject star in stars.stars)
            star.AddComponent<Image>();
    }

    /// <summary>A car prefab: body with armour on each side, a ramming trigger in front and a name sign.</summary>
    static GameObject Car(string name, GameObject prefabs)
    {
        GameObject car = Make(name, prefabs);
        car.tag = "CarBody";
        Rigidbody body = car.AddComponent<Rigidbody>();
        car.AddComponent<Collider>();
        CarHP carHP = car.AddComponent<CarHP>();
        DitalsHolder ditals = car.AddComponent<DitalsHolder>();
        // Each of the four sides gets three hidden pieces, wired to the field with the side's
        // name. Their trigger colliders go to side + "Coll", for example frontBumper and
        // frontBumperColl.
        foreach (string side in new[] { "frontBumper", "rearBumper", "RBumper", "LBumper" })
        {
            GameObject[] pieces = Many(side, car, 3);
            Wire(ditals, side, pieces);
            Wire(ditals, side + "Coll", pieces.Select(Trigger).ToArray());
        }
        // The three top armour pieces get no colliders.
        ditals.upArmor = Many("upArmor", car, 3);
        car.AddComponent<RCCCarControllerV2>();
        car.AddComponent<kostilBody>().SelfRigidbody = body;

        GameObject attack = Make("attack", car);
        // The attack trigger sits 2 units ahead of the car. Both Host's ram command and
        // CarHP.StartCar find its PlayerAttak through GetComponentInChildren.
        attack.transform.localPosition = new Vector3(0, 0, 2);
        Trigger(attack);
        attack.AddComponent<PlayerAttak>().selfGO = car;
        GameObject sign = Make("nameSign", car);
        sign.transform.localPosition = new Vector3(0, 2, 0);
        // The sign's Text becomes carHP.nameText, which SetName writes to.
        carHP.nameText = sign.AddComponent<Text>();
        sign.AddComponent<NameRotate>();
        return car;
    }
}
