// Console host standing in for the engine's scene: builds the objects, prefabs and data the scene file would load.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code and returns its roots, all inactive, for the host to activate.
/// Objects come from small helpers around Go, which registers each name once in a shared
/// dictionary. Bind fills a component's null object fields from that dictionary by field name, and
/// Set writes named fields, private ones included, through reflection. Build clears the dictionary,
/// makes the placeholder sprites and an inactive Prefabs root for templates, then creates managers,
/// camera, sky, the UI menus and every game template. Each component is wired only after the
/// objects it refers to exist.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// DeclaredOnly makes each lookup see one class at a time, so Set and Bind walk the base types
    /// themselves and reach private fields declared on parents.
    /// </summary>
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    /// <summary>
    /// Maps each name to the first object created with it; Bind, R and direct lookups in Build all
    /// read it.
    /// </summary>
    static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
    /// <summary>
    /// Inactive parent of every template, so templates sit in the scene without being active.
    /// </summary>
    static GameObject prefabs;
    /// <summary>
    /// blank is the default Image sprite, which the host's Show hides by its name; wide is the
    /// 2-unit disc shared by planets and beacons.
    /// </summary>
    static Sprite blank, wide;

    /// <summary>
    /// Takes alternating name and value arguments. Each name is searched from the target's own type
    /// upward, and an unknown name throws MissingFieldException naming the type.
    /// </summary>
    public static void Set(object target, params object[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2)
        {
            string name = (string)pairs[i];
            FieldInfo f = null;
            for (Type t = target.GetType(); f == null && t != null; t = t.BaseType)
            {
                f = t.GetField(name, Fields);
            }
            if (f == null)
            {
                throw new MissingFieldException(target.GetType().Name, name);
            }
            object v = pairs[i + 1];
            // IConvertible values are converted to primitive field types with invariant culture,
            // so the int 20 fits a float field; vectors, arrays, colours, a LayerMask and objects
            // are stored as given.
            f.SetValue(target, v is IConvertible && f.FieldType.IsPrimitive ? Convert.ChangeType(v, f.FieldType, CultureInfo.InvariantCulture) : v);
        }
    }

    // Fills each empty serialized object field with the scene object named after it.
    static void Bind(MonoBehaviour c)
    {
        // Stops at MonoBehaviour, so only the game's own classes are scanned.
        for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(Fields))
            {
                bool component = typeof(Component).IsAssignableFrom(f.FieldType);
                // Only public or SerializeField fields of Component or GameObject type qualify,
                // and only while still null, so a value set earlier is kept; a Set after Bind can
                // still overwrite a bound field.
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && (component || f.FieldType == typeof(GameObject))
                    && f.GetValue(c) == null && named.TryGetValue(f.Name, out GameObject g))
                {
                    // A GameObject field gets the object, a Transform-typed field its transform,
                    // and any other component type GetComponent, which is null when the object
                    // lacks that component.
                    f.SetValue(c, !component ? g : typeof(Transform).IsAssignableFrom(f.FieldType) ? g.transform : g.GetComponent(f.FieldType));
                }
            }
        }
    }

    /// <summary>
    /// Creates the object, with a RectTransform when ui is set, and parents it keeping local rather
    /// than world position. It sets the active flag and registers the name; a repeated name such as
    /// SkinIcon, Body or Model keeps pointing at the first object made with it.
    /// </summary>
    static GameObject Go(string name, GameObject parent, bool active = true, bool ui = false)
    {
        GameObject g = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null)
        {
            g.transform.SetParent(parent.transform, false);
        }
        g.SetActive(active);
        named.TryAdd(name, g);
        return g;
    }

    static GameObject Ui(string name, GameObject parent, bool active = true)
    {
        return Go(name, parent, active, true);
    }

    static RectTransform R(string name)
    {
        // Throws when the name was never created or its object is not a UI object.
        return (RectTransform)named[name].transform;
    }

    static Text Txt(string name, GameObject parent, string text = "", bool active = true)
    {
        Text t = Ui(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Img(string name, GameObject parent, bool active = true, string art = null)
    {
        Image i = Ui(name, parent, active).AddComponent<Image>();
        // Without art the image shows blank; with art it gets a new one-unit sprite of that name.
        i.sprite = art == null ? blank : Art(art, 1);
        return i;
    }

    static Button Btn(string name, GameObject parent, bool active = true)
    {
        Image i = Img(name, parent, active);
        Button b = i.gameObject.AddComponent<Button>();
        // The button's target graphic is its own image.
        b.image = i;
        return b;
    }

    static void Btns(GameObject parent, string names, bool active = true)
    {
        // Names are separated by single spaces; each becomes one control under the same parent.
        foreach (string n in names.Split(' '))
        {
            Btn(n, parent, active);
        }
    }

    static void Txts(GameObject parent, string names, string text)
    {
        foreach (string n in names.Split(' '))
        {
            Txt(n, parent, text);
        }
    }

    static void Tog(string name, GameObject parent, bool on)
    {
        Image i = Img(name, parent);
        Toggle t = i.gameObject.AddComponent<Toggle>();
        t.image = i;
        t.isOn = on;
    }

    static ParticleSystem Fx(string name, GameObject parent, bool active = true)
    {
        return Go(name, parent, active).AddComponent<ParticleSystem>();
    }

    /// <summary>
    /// A square sprite of the given side with a centred pivot at one unit per pixel, so size 2
    /// gives a sprite 2 units across.
    /// </summary>
    static Sprite Art(string name, float size)
    {
        Sprite s = Sprite.Create(new Rect(0, 0, size, size), new Vector2(0.5f, 0.5f), 1f);
        s.name = name;
        return s;
    }

    static Material Mat(string name)
    {
        // Each material uses the Standard shader and carries the given name.
        return new Material(Shader.Find("Standard")) { name = name };
    }

    // Returns the roots in the order the engine activates them; "Prefabs" stays inactive.
    public static GameObject[] Build()
    {
        // Clearing the registry lets Build run again, once per host, without binding to objects of
        // an earlier scene.
        named.Clear();
        blank = Art("Blank", 0.5f);
        wide = Art("Disc", 2f);
        prefabs = Go("Prefabs", null, false);
        // Every root starts inactive so all components are wired before the host activates them.
        GameObject managers = Go("Managers", null, false), rig = Go("CameraRig", null, false), events = Go("EventSystem", null, false);
        GameObject sky = Go("Sky", null, false), take = Go("TakeOffFx", null, false), canvas = Ui("Canvas", null, false), log = Go("Reporter", null, false);

        managers.AddComponent<BackupManager>();
        SoundManager sound = managers.AddComponent<SoundManager>();
        // Each emitter object is named after its SoundManager field, and its event path drops the
        // SEM_ prefix: SEM_UICancel plays event:/UICancel.
        foreach (string e in "SEM_UICancel SEM_UIConfirm SEM_Ambience SEM_JetPackLow SEM_JetPackStrong SEM_JetPackSlingshot SEM_Gameover SEM_SlingShotCharging SEM_SlingshotReady".Split(' '))
        {
            FMODUnity.StudioEventEmitter emitter = Go(e, managers).AddComponent<FMODUnity.StudioEventEmitter>();
            emitter.Event = "event:/" + e.Substring(4);
            Set(sound, e, emitter);
        }
        Set(sound, "Sfx_VCAPath", "vca:/Sfx", "Amb_VCAPath", "vca:/Ambience");
        managers.AddComponent<XMediateManager>();
        InAppPurchasingManager iap = managers.AddComponent<InAppPurchasingManager>();
        managers.AddComponent<GooglePlayManager>();
        BeaconsHandler beacons = managers.AddComponent<BeaconsHandler>();
        managers.AddComponent<ManagerContainer>();
        ApplicationManager am = managers.AddComponent<ApplicationManager>();
        ShopManager shop = Go("ShopManager", managers).AddComponent<ShopManager>();
        PlanetGeneration gen = Go("PlanetGeneration", managers).AddComponent<PlanetGeneration>();

        GameObject cam = Go("MainCamera", rig);
        // The tag marks this as the scene's main camera.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<EnableCameraDepthInForward>();
        CameraManager camera = cam.AddComponent<CameraManager>();
        Set(camera, "CameraParent", rig.transform, "CameraOffSet", -20, "minCameraOffSet", -20, "cameraDecalPlayerDirection", 5, "smoothTime", 0.25f);
        events.AddComponent<EventSystem>();
        SkyManager skyManager = sky.AddComponent<SkyManager>();
        Set(skyManager, "XDecal", 20, "YDecal", 20, "OriginPosition", new Vector3(0, 0, 50));
        GameObject decor = Go("Decor", sky);
        decor.transform.localPosition = new Vector3(4, 6, -10);
        decor.AddComponent<MeshRenderer>();
        decor.AddComponent<Rotate>();
        // Clicking the decor only writes a log line.
        decor.AddComponent<PhysicalGameObjectClick>().EventToTrigger = () => Debug.Log("Decor clicked");
        ParticleSystem takeOff = take.AddComponent<ParticleSystem>();
        log.AddComponent<Reporter>();
        log.AddComponent<ReporterGUI>();

        // The UiManager's fields are bound further down, once every menu below exists.
        UiManager ui = canvas.AddComponent<UiManager>();
        GameObject mm = Ui("MainMenu", canvas);
        Txt("MM_Title", mm);
        Txts(mm, "BestScoreTextMM currencyTextMM", "0");
        GameObject holder = Ui("MM_ButtonsHolder", mm);
        // The first nine buttons start visible; the restore and ad buttons are created hidden.
        Btns(holder, "MM_PlayButton MM_SkinSelectMenuButton MM_RewardDailyButton MM_GPGLeaderboardButton MM_OpenSettingsButton MM_OpenCreditButton MM_NoAd MM_CurrencyHack MM_Authorization");
        Btns(holder, "MM_RestorePurchase MM_DisableAds MM_EnableAds", false);
        // The play text sits inside the play button and blinks through its own Text.
        Text playText = Txt("MM_PlayText", named["MM_PlayButton"], "Tap to play");
        Set(playText.gameObject.AddComponent<BlinkingUIAnimation>(), "text", playText);
        R("MM_RewardDailyButton").anchoredPosition = new Vector2(100, 239);
        Img("HarvestIcon", named["MM_RewardDailyButton"], true, "Gift");
        Txt("HarvestTimerText", named["MM_RewardDailyButton"]);
        Txt("MM_NoAdPrice", named["MM_NoAd"], "-");
        // Settings and credits are nested in MainMenu and start hidden.
        GameObject settings = Ui("SettingMenu", mm, false);
        Btn("MM_CloseSettingsButton", settings);
        Tog("GM_FXToggle", settings, true);
        Tog("GM_TutorialToggle", settings, false);
        GameObject credits = Ui("CreditMenu", mm, false);
        Btn("MM_CloseCreditButton", credits);
        Txt("CreditText", credits, "Made with the engine stand-in");

        GameObject gm = Ui("GameMenu", canvas, false);
        ((RectTransform)gm.transform).sizeDelta = new Vector2(1080, 1920);
        Txts(gm, "scoreTextGM currencyTextGM", "0");
        Txt("comboText", gm);
        Txt("LandingText", gm, "", false);
        Img("JetPackSlider", gm);
        // The pause icon is an image inside the pause button; its sprite is assigned after the UI
        // bind.
        Img("GM_ImagePauseButton", Btn("GM_PauseButton", gm).gameObject);
        Txt("GM_PauseText", gm, "Pause", false);
        Txt("GM_NoobSaveText", gm, "Free revive!", false);
        Img("BeaconIndicator", gm);
        Txt("CheckPointMessage", gm, "Checkpoint", false);
        // Empty UI markers found by name at bind time.
        Ui("targetFuel", gm);
        Ui("targetCurrency", gm);
        GameMenu hud = gm.AddComponent<GameMenu>();

        GameObject tuto = Ui("tutoMenu", canvas, false);
        Txt("takeOffTuto", tuto, "Tap to take off");
        GameObject thrusters = Ui("thrusterTuto", tuto);
        Txt("leftThrusterTuto", thrusters, "Hold the left side");
        Txt("rightThrusterTuto", thrusters, "Hold the right side");

        GameObject sm = Ui("SaveMe", canvas, false);
        // SM_OutsideButton is also one of the host's touch covers, so a press lands on it while
        // SaveMe is up.
        Btn("SM_OutsideButton", sm);
        GameObject catcher = Ui("SM_SaveMeCatchContainer", sm);
        Btn("SM_OmcButton", catcher);
        Img("SM_Timer", catcher);
        Btn("SM_NoThanksButton", Ui("SM_NoThanksContainer", sm));
        Btn("SM_ConfirmationButton", Ui("SM_SaveMeConfirmationContainer", sm, false));
        GameObject countDown = Ui("SM_CountDownContainer", sm, false);
        Txt("SM_CountDownBeforeReplay", countDown, "3");
        Img("SM_FillImageBeforeReplay", countDown);

        GameObject end = Ui("EndGame", canvas, false);
        Txt("GameOverText", end, "Game over");
        Txts(end, "scoreTextEM BestScoreTextEM currencyTextEM", "0");
        Btn("EGM_RestartButton", end);

        GameObject ssm = Ui("SkinSelectMenu", canvas, false);
        Txt("currencyTextSSM", ssm, "0");
        Btns(ssm, "SSM_ReturnToMMButton SSM_GoToCurrenciesSkinsButton SSM_GoToVideosSkinsButton SSM_GoToChallengesSkinsButton SSM_GoToPacksButton");
        // Panels 01 to 04, only the first visible at start. The first three arrange buttons in 200
        // by 200 cells with 20 spacing and a fixed row count; the fourth uses a horizontal row
        // spaced 30.
        for (int i = 1; i <= 4; i++)
        {
            GameObject container = Ui("SkinSelectionButtonContainer0" + i, Ui("SkinSelectionPanel0" + i, ssm, i == 1));
            if (i == 4)
            {
                container.AddComponent<HorizontalLayoutGroup>().spacing = 30;
                continue;
            }
            GridLayoutGroup grid = container.AddComponent<GridLayoutGroup>();
            grid.constraint = GridLayoutGroup.Constraint.FixedRowCount;
            grid.cellSize = new Vector2(200, 200);
            grid.spacing = new Vector2(20, 20);
        }
        // The unlock variable is reused for each hidden unlock container in turn.
        GameObject unlock = Ui("SSM_UnlockSkinCurrencyContainer", ssm, false);
        Btn("SSM_UnlockSkinCurrencyButton", unlock);
        Txt("SSM_UnlockSkinCurrencyText", unlock);
        unlock = Ui("SSM_UnlockSkinVideoContainer", ssm, false);
        Btn("SSM_RewardedVideoSkinButton", unlock);
        Txt("SSM_UnlockSkinVideoText", unlock);
        Txt("SSM_UnlockSkinChallengeText", Ui("SSM_UnlockSkinChallengeContainer", ssm, false));
        unlock = Ui("SSM_UnlockPackContainer", ssm, false);
        Btn("SSM_UnlockPackButton", unlock);
        Txts(unlock, "SSM_UnlockPackText SSM_UnlockPackNameText", "");
        // The skin selection marker starts visible, the pack marker hidden.
        Img("SelectionFeedBack", ssm, true, "Selected");
        Img("SelectionFeedBackPack", ssm, false, "PackSelected");

        GameObject nm = Ui("NotificationMenu", canvas, false);
        Img("NotificationFond", nm);
        GameObject message = Ui("NotificationMessageContainer", nm);
        Txts(message, "NotificationTextTitle NotificationTextMain", "");
        Img("NotificationImage", message);
        Fx("CongratulationFx", nm, false);
        // HideGameForTUPP is made last and active, as the canvas's final child; it heads the
        // host's cover list.
        Img("HideGameForTUPP", canvas);

        // Bind fills every UiManager field named like an object above. The Set after it supplies
        // what names can't: menus under other field names, the skin button template, sprites,
        // colours, counts and timings.
        Bind(ui);
        Set(ui, "EndGameMenu", end, "SaveMeMenu", sm, "ButtonPrefab", SkinButton(), "GM_SetPauseSprite", Art("Pause", 1), "GM_SetPlaySprite", Art("Play", 1),
            "CurrencyIcon", Art("Crystal", 1), "PanelSelectedColor", Color.white, "PanelUnselectedColor", Color.gray, "SelectionLockedColor", Color.red,
            "SelectionUnlockedColor", Color.green, "SkinLockedColor", Color.black, "SkinUnlockedColor", Color.white, "PackSelectionColor", Color.yellow,
            "PackUnselectedColor", Color.gray, "YDecalPosPackBackground", 50, "YDecalSizePackBackground", 100, "TimeBetweenIntersticials", 60,
            "GameBeforeSaving", 3, "BestoScorePercentageBeforeSaving", 1, "HoursForHarvesting", 6, "lastTimePlayHarvestCurrency", Convert.ToString(new DateTime(2000, 1, 1)));
        // The pause button starts with the pause sprite.
        ui.GM_ImagePauseButton.sprite = ui.GM_SetPauseSprite;
        // Field name and RectTransform pairs shared by every menu animator.
        object[] anim = { "titleGame", R("MM_Title"), "mainHighScore", R("BestScoreTextMM"), "mainCurrency", R("currencyTextMM"), "buttonLeaderBoard", R("MM_GPGLeaderboardButton"),
            "buttonSkin", R("MM_SkinSelectMenuButton"), "buttonLoot", R("MM_RewardDailyButton"), "buttonSettings", R("MM_OpenSettingsButton"), "gameOverText", R("GameOverText"),
            "endHighScore", R("BestScoreTextEM"), "endScore", R("scoreTextEM"), "buttonReplay", R("EGM_RestartButton"), "buttonSaveMe", R("SM_OmcButton") };
        // Each of the three menus gets its own animator holding the same references, including
        // elements of the other two menus.
        foreach (GameObject menu in new[] { mm, end, sm })
        {
            Set(menu.AddComponent<MenuAnimationManager>(), anim);
        }
        Bind(hud);
        // The fuel and crystal icons are templates under Prefabs, made here so Set can pass them
        // to the HUD.
        Set(hud, "fuelCollectible", Img("FuelIcon", prefabs, true, "Fuel").gameObject, "currencyCollectible", Img("CrystalIcon", prefabs, true, "Crystal").gameObject);

        // The beacon template is built before the handler is bound and configured.
        PlanetManager beacon = Planet("Beacon", "Beacon", true);
        Bind(beacons);
        Set(beacons, "BeaconPrefab", beacon.gameObject, "VerticalDistance", 50, "HorizontalDistancePerLvlMin", 1, "HorizontalDistancePerLvlMax", 3,
            "VerticalDistancePerLvlMin", 2, "VerticalDistancePerLvlMax", 4, "DeathZoneMaxSpeedIncrement", 0.3f);

        // Fifteen skins with ids 0 to 14, each built as Skin(id, way, value); the id goes both
        // into the asset and into the model's SkinManager.
        SkinScriptableObjectClass[] skins = { Skin(0, 0, 0), Skin(1, 0, 100), Skin(2, 0, 2000), Skin(3, 1, 3), Skin(4, 2, 10), Skin(5, 3, 0), Skin(6, 3, 0), Skin(7, 3, 10), Skin(8, 3, 10),
            Skin(9, 0, 300), Skin(10, 0, 500), Skin(11, 0, 1000), Skin(12, 0, 1500), Skin(13, 1, 1), Skin(14, 1, 2) };
        // Pack 0 groups skins 5 and 6, pack 1 skins 7 and 8; pack 2 costs nothing and holds no
        // skin.
        Set(shop, "AllSkins", skins, "AllPacks", new[] { Pack(0, 2.99f, 5, 6), Pack(1, 4.99f, 7, 8), Pack(2, 0f) });

        // Every generation template is built here under Prefabs; a misspelt field name throws in
        // Set before the scene is returned.
        Set(gen, "PlanetPrefab", Planet("Planet", "Planet", false).gameObject, "CollectiblePrefab", Star(), "FuelPrefab", Pickup<FuelManager>("Fuel", "Fuel", true),
            "CurrencyPrefab", Pickup<CurrencyManager>("Crystal", "Currency", true), "MeteorPrefab", Pickup<MeteorManager>("Meteor", "Meteor", false),
            "PropSkins", new[] { Art("Nebula", 4), Art("Dust", 3), Art("Rock", 2) }, "PropsPrefab", Prop(), "PlanetGlowMaterial", Mat("Glow"),
            "AllPlanetScriptableObjectClasses", new[] { PlanetLook("Rocky", Color.gray, Color.red), PlanetLook("Icy", Color.white, Color.blue) },
            "planetSizeMin", 0.5f, "planetSizeMax", 1.2f, "planetDetectionZone", 3, "generationZone", 15, "numberOfPLanetPerGeneration", 8,
            "numberOfCollectiblePerGeneration", 5, "planetNumberBeforeGeneration", 6, "collectibleNumberBeforeGeneration", 4, "meteorNumberBeforeGeneration", 2,
            "numberOfMeteorPerGeneration", 2, "GridSize", 10, "ChanceToHaveNoBackgroundElement", 0.3f, "PropOffset", new Vector3(0, 0, 20),
            "ChanceToGenerateOnlyFuel", 0.4f, "ChanceToGenerateOnlyCurrency", 0.4f, "ChanceToGenerateMix", 0.2f, "ChanceToGenerateBonusAroundPlanet", 0.35f,
            "minCurrency", 1, "maxCurrency", 3, "minFuel", 1, "maxFuel", 3);

        // ApplicationManager is bound last, after every object it may refer to exists.
        Bind(am);
        // gameElementsLayer is the mask 1 << 8, the layer Element gives planets, beacons and
        // pickups.
        Set(am, "initialPlayerSpeed", 6, "perfectAngle", 75f, "perfectLandingText", "Perfect!", "uiManagerScript", ui, "BeaconsManagerScript", beacons,
            "CameraManagerScript", camera, "SkyManagerScript", skyManager, "inAppPurchasingScript", iap, "PlayerPrefab", Player(), "DeathZonePrefab", DeathZone(),
            "CollectibleExplosionPrefab", Fx("CollectibleExplosionFx", prefabs).gameObject, "FuelFxPrefab", Fx("FuelFx", prefabs).gameObject,
            "CurrencyFxPrefab", Fx("CurrencyFx", prefabs).gameObject, "BeaconExplosionFxPrefab", Fx("BeaconExplosionFx", prefabs).gameObject,
            "PerfectLandingFxPrefab", Fx("PerfectLandingFx", prefabs).gameObject, "BadLandingFxPrefab", Fx("BadLandingFx", prefabs).gameObject,
            "gameElementsLayer", (LayerMask)(1 << 8), "takeOffFx", takeOff, "speedBoostCollectible", 2, "scoreModifier", 1, "scoreMin", 0,
            "ScoreBaseValue", 1, "ScoreDistanceIncrement", 100, "InitialFuelValue", 1, "gravityDistanceAcquisition", 6, "playerRangeDetectionPlanetAhead", 10,
            "BaseSkinPrice", 100);
        // Managers come first and Reporter last; Prefabs is left out so its templates stay
        // inactive.
        return new[] { managers, rig, events, sky, take, canvas, log };
    }

    /// <summary>
    /// Template for a skin cell: a button under Prefabs with an icon image inside.
    /// </summary>
    static GameObject SkinButton()
    {
        Button b = Btn("SkinButton", prefabs);
        Img("SkinIcon", b.gameObject);
        return b.gameObject;
    }

    /// <summary>
    /// Builds a skin model under Prefabs with a SkinManager, one particle system per effect field
    /// and a trail. It then wraps the model in a data asset whose locked and unlocked sprites are
    /// named after the id.
    /// </summary>
    static SkinScriptableObjectClass Skin(int id, int way, int value)
    {
        GameObject model = Go("Skin" + id + "Model", prefabs);
        SkinManager manager = model.AddComponent<SkinManager>();
        foreach (string n in "PowerFxRight PowerFxRightLow PowerFxLeft PowerFxLeftLow InSpaceFx PlayerDeathFxs".Split(' '))
        {
            // Each effect object is named after the SkinManager field it fills.
            Set(manager, n, Fx(n, model));
        }
        Set(manager, "PlayerTrail", Go("Trail", model).AddComponent<TrailRenderer>(), "SkinID", id);
        SkinScriptableObjectClass s = ScriptableObject.CreateInstance<SkinScriptableObjectClass>();
        s.name = "Skin" + id;
        s.objectID = id;
        s.objectWayOfBuying = way;
        s.objectWayOfBuyingValue = value;
        s.objectPrefab = model;
        s.objectLockedInShop = Art("Skin" + id + "Locked", 1);
        s.objectUnlockedInShop = Art("Skin" + id + "Icon", 1);
        return s;
    }

    // A pack card: background, one button per skin, and a purchase holder whose child 2 is the price.
    static PackScriptableObjectClass Pack(int index, float price, params int[] ids)
    {
        GameObject card = Ui("PackCard" + index, prefabs);
        Image background = Img("PackBackground" + index, card);
        // One button per skin id, in ids order; pack 2's empty id list gives no buttons.
        Button[] buttons = Array.ConvertAll(ids, id => Btn("PackSkinButton" + id, card));
        Array.ForEach(buttons, b => Img("SkinIcon", b.gameObject));
        // The purchase holder's children are added as label, button, price; adding another before
        // the price moves it off index 2.
        GameObject buy = Ui("PackPurchase" + index, card);
        Txt("PackLabel" + index, buy, "Pack " + index);
        Button purchase = Btn("PackPurchaseButton" + index, buy);
        Txt("PackPrice" + index, buy, "-");
        Set(card.AddComponent<PackManager>(), "SkinIds", ids, "SkinButtons", buttons, "PurchaseButton", purchase, "Background", background);
        PackScriptableObjectClass p = ScriptableObject.CreateInstance<PackScriptableObjectClass>();
        p.name = "Pack" + index;
        p.SkinIDs = ids;
        p.PackPrice = price;
        p.PackPrefab = card;
        return p;
    }

    static PlanetScriptableObjectClass PlanetLook(string name, Color a, Color b)
    {
        PlanetScriptableObjectClass p = ScriptableObject.CreateInstance<PlanetScriptableObjectClass>();
        p.name = name;
        p.MaterialPlanet = Mat(name);
        p.MeshPlanet = new Mesh { name = name };
        // Each look carries four-colour base, detail and specular palettes; the base palette's
        // third colour lies halfway between the two given colours.
        p.BaseColor2 = new[] { a, b, Color.Lerp(a, b, 0.5f), Color.white };
        p.DetailColor2 = new[] { b, a, Color.black, Color.gray };
        p.SpecColor2 = new[] { Color.white, Color.white, a, b };
        return p;
    }

    /// <summary>
    /// Template under Prefabs with the given tag, layer 8 and a trigger circle of the given radius.
    /// </summary>
    static GameObject Element(string name, string tag, float radius)
    {
        GameObject g = Go(name, prefabs);
        g.tag = tag;
        g.layer = 8;
        CircleCollider2D c = g.AddComponent<CircleCollider2D>();
        c.isTrigger = true;
        c.radius = radius;
        return g;
    }

    // Planet and beacon: trigger on the root, a 2-unit sprite so Size is the scale, the body (child 0) and the glow (child 1).
    static PlanetManager Planet(string name, string tag, bool isBeacon)
    {
        // Planets and beacons share a trigger radius of 1.2 on the root.
        GameObject g = Element(name, tag, 1.2f);
        SpriteRenderer sprite = g.AddComponent<SpriteRenderer>();
        sprite.sprite = wide;
        GameObject body = Go("Body", g);
        body.AddComponent<MeshFilter>();
        body.AddComponent<MeshRenderer>();
        body.AddComponent<SphereCollider>();
        Go("Glow", g).AddComponent<MeshRenderer>();
        PlanetManager p = g.AddComponent<PlanetManager>();
        // The body spins at a speed drawn from the 20 to 60 range given here.
        Set(p, "PlanetRenderer", sprite, "ObjectToRotate", body.transform, "MinRotationSpeed", 20, "MaxRotationSpeed", 60, "isBeacon", isBeacon, "size", 1);
        if (isBeacon)
        {
            ParticleSystem fx = Fx("BeaconFx", g);
            ParticleSystem.MainModule main = fx.main;
            main.maxParticles = 50;
            Set(p, "beaconFx", fx);
        }
        return p;
    }

    static GameObject Star()
    {
        GameObject g = Element("Star", "Collectible", 0.5f);
        // The star hands its own trigger collider to the manager along with its attraction and
        // collision settings.
        Set(g.AddComponent<CollectibleManager>(), "rotateSpeed", 90, "ObjectToRotate", Go("Model", g).transform, "CollectibleCollider", g.GetComponent<CircleCollider2D>(),
            "DistanceForCollision", 0.4f, "SpeedAttraction", 12, "InitialSpeedPercentage", 0.5f, "PercentageAddedPerSecond", 2);
        return g;
    }

    /// <summary>
    /// T or one of its base classes must declare rotateSpeed, or Set throws.
    /// </summary>
    static GameObject Pickup<T>(string name, string tag, bool rotates) where T : MonoBehaviour
    {
        GameObject g = Element(name, tag, 0.4f);
        T m = g.AddComponent<T>();
        Set(m, "rotateSpeed", 90);
        // Rotating pickups get a Model child with a sphere collider as the object to rotate; the
        // meteor is built without one.
        if (rotates)
        {
            GameObject model = Go("Model", g);
            model.AddComponent<SphereCollider>();
            Set(m, "ObjectToRotate", model.transform);
        }
        return g;
    }

    static GameObject Prop()
    {
        GameObject g = Go("Prop", prefabs);
        g.AddComponent<SpriteRenderer>().sprite = blank;
        return g;
    }

    static GameObject Player()
    {
        GameObject g = Go("Player", prefabs);
        g.tag = "Player";
        // The craft's collider has a radius of 0.08.
        g.AddComponent<CircleCollider2D>().radius = 0.08f;
        ParticleSystem atmos = Fx("AtmosFx", g), charged = Fx("FullyChargedFx", g);
        // The shop camera is a hidden child 5 units behind the craft.
        GameObject shopCamera = Go("ShopCamera", g, false);
        shopCamera.transform.localPosition = new Vector3(0, 0, -5);
        Set(g.AddComponent<PlayerManager>(), "PlayerSpeedConstante", 6, "LandingDeformation", new Vector3(1.3f, 0.7f, 1), "TakeOffDeformation", new Vector3(0.7f, 1.3f, 1),
            "TimeDeformation", 0.2f, "AtmosFx", atmos, "FullyChargedFx", charged, "AngleToFullyCharge", 360, "AnglePercentageNeededToBoost", 0.5f, "TimeToDischarge", 3,
            "PerfectBoost", 4, "CollectibleBoost", 1.5f, "SpeedLossOnFailLanding", 2, "FuelConsumption", 0.2f, "FuelGain", 0.3f, "InitialJetPackpower", 3,
            "LowBoosterMultipler", 0.3f, "gravityDistancePower", 2, "gravityMultiplier", 0.08f, "TimeWithoutGravityAfterLaunchPlanet", 0.5f,
            "ShopCamera", shopCamera.AddComponent<Camera>());
        return g;
    }

    // The zone's top edge is the transform's y: a wide trigger box hanging below it.
    static GameObject DeathZone()
    {
        // With the zone at y 0 the box spans x from -500 to 500 and y from -200 to 0.
        GameObject g = Go("DeathZone", prefabs);
        g.tag = "DeathZone";
        BoxCollider2D box = g.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(1000, 200);
        box.offset = new Vector2(0, -100);
        Set(g.AddComponent<DeathZoneManager>(), "BaseSpeedMin", 1, "BaseSpeedMax", 3, "RepelSpeedLoss", 1, "startingDistanceFromDeath", -15, "slowingDistance", 15,
            "normalSpeedDistance", 20, "outOfVisionDistance", 30, "deathZoneAcceleration", 0.15f, "deathZoneCreepTime", 1.5f, "deathZoneMat", Mat("DeathZone"),
            "DeathZoneRepellingDistance", 10, "DeathZoneCreepOnScreenDistance", -4);
        return g;
    }
}
