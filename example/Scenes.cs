/*
 * Builds the Map and Game scenes and the four zone prefabs for EngineHost. Register hands the host
 * a builder callback for each. Each builder makes a GameObject tree, adds the game's components
 * and fills their serialized fields by name through Set. Every builder turns its root off first
 * and back on last, so Awake and OnEnable run only after all fields hold their values. Make
 * creates and parents an object, Add attaches a component and sets its fields, and Label and Panel
 * build repeated UI pieces.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Builds the scenes and zone prefabs from the real classes, as the editor would: objects, their
/// components, and serialized fields set by reflection. Sprites and materials are blank placeholders.
/// </summary>
public static class Scenes
{
    public const string Map = "Map";
    public const string Game = "Game";

    public static void Register()
    {
        // Scene builders run when EngineHost loads or swaps in that scene. A zone builder runs
        // each time a loaded zone prefab is instantiated.
        EngineHost.RegisterScene(Map, BuildMap);
        EngineHost.RegisterScene(Game, BuildGame);
        for (int zone = 0; zone < 4; zone++)
        {
            // A for loop shares one variable across iterations, so without this copy every lambda
            // would read 4 after the loop. With the copy, MapZone2 gets 2.
            int zoneIndex = zone;
            EngineHost.RegisterPrefab("MenuMap/ZonesNewUI/MapZone" + zone, () => BuildZone(zoneIndex));
        }
    }

    public static void BuildMap()
    {
        GameObject root = Make("MapScreen", null);
        // AddComponent calls Awake and OnEnable at once only on an object active in the hierarchy,
        // so while the root is off they wait.
        root.SetActive(false);
        Add<SetFogNBackground>(Make("FogNBackground", root));
        Add<WaterFade>(Make("Water", root), "_material", new Material { name = "WaterMaterial" });
        GameObject objectives;
        LocationObjectivesUIOnMap objectivesUI = Panel<LocationObjectivesUIOnMap>(root, "ObjectivesUI", out objectives);
        // Reusing the out variable leaves objectives on the second panel's Objectives child, so
        // the icon below hangs under ObjectivesUINew.
        LocationObjectivesUIOnMapNew objectivesUINew = Panel<LocationObjectivesUIOnMapNew>(root, "ObjectivesUINew", out objectives);
        Set(objectivesUINew, "_objectiveIcon", Make("ObjectiveIcon", objectives).AddComponent<Image>());
        GameObject zoneLocked = Make("ZoneLocked", root);
        GameObject notification = Make("NotificationWindow", root);
        NotificationWindow notificationWindow = Add<NotificationWindow>(notification, "_text", Label(notification, "NotificationText"));
        // Its own flag stays off, so turning the root on skips this subtree until ShowNotification
        // activates it.
        notification.SetActive(false);
        GameObject privacyPolicy = Make("PrivacyPolicy", root);
        // Each name must match an instance field of the controller exactly, SelectCircle included,
        // or Set throws.
        Add<MapScreenController>(Make("MapScreenController", root),
            "_locationObjectivesUIOnMap", objectivesUI, "_locationObjectivesUIOnMapNew", objectivesUINew,
            "_textCollectedStars", Label(root, "CollectedStars"), "_textZoneName", Label(root, "ZoneName"),
            "_fadeToBlack", Make("FadeToBlack", root).AddComponent<Animator>(),
            "_mapCamera", Make("MapCamera", root).AddComponent<Camera>(),
            "_textZoneLocked", Label(zoneLocked, "ZoneLockedText"), "_zoneLockedUI", zoneLocked,
            "_notificationWindow", notificationWindow,
            "_selectZoneAudio", Make("SelectZoneAudio", root).AddComponent<AudioSource>(),
            "_zoneUnlockedAudio", Make("ZoneUnlockedAudio", root).AddComponent<AudioSource>(),
            "_privacyPolicy", Add<PrivacyPolicy>(privacyPolicy, "_policyBanner", Make("PolicyBanner", privacyPolicy)),
            "SelectCircle", Make("SelectCircle", root).transform);
        // Turning the root on walks down the tree and runs Awake, then OnEnable, on each enabled
        // behaviour under an object whose own flag is on.
        root.SetActive(true);
    }

    /// <summary>
    /// Zone prefab: for each mission of the zone a LocationButton and a LocationButtonNew.
    /// </summary>
    public static GameObject BuildZone(int zone)
    {
        GameObject root = Make("MapZone" + zone, null);
        root.SetActive(false);
        GameObject buttons = Make("Buttons", root);
        Add<MapZoneUI>(root, "_canvas", root.AddComponent<Canvas>(), "_buttons", buttons);
        Sprite starFull = new Sprite { name = "StarFull" };
        Sprite starEmpty = new Sprite { name = "StarEmpty" };
        // Builds one LocationButton and one LocationButtonNew for each index below
        // GetStarsMax(zone), both with the same zone and index.
        for (int index = 0; index < LocationMissionRegistry.GetStarsMax(zone); index++)
        {
            // Both button variants get the same mission sprite, and tests read its name, such as
            // Mission0-1, back from ObjectiveIcon and EnemyHouseSprite.
            Sprite missionSprite = new Sprite { name = "Mission" + zone + "-" + index };
            GameObject button = Make("Mission" + index, buttons);
            // Places the buttons on a grid, so zone 1, index 2 sits at (400, 100, 0).
            button.transform.position = new Vector3(200 * index, 100 * zone, 0);
            Add<LocationButton>(button, "_zoneIndex", zone, "_locationIndex", index,
                "_squareImage", Add<Image>(button, "sprite", missionSprite),
                "_starFull", starFull, "_starEmpty", starEmpty);
            GameObject buttonNew = Make("MissionNew" + index, buttons);
            GameObject stars = Make("Stars", buttonNew);
            Add<LocationButtonNew>(buttonNew, "_zoneIndex", zone, "_locationIndex", index,
                "_squareImage", Add<Image>(buttonNew, "sprite", missionSprite), "_lockImage", Make("Lock", buttonNew), "_stars", stars,
                "_starFull", starFull, "_starEmpty", starEmpty,
                "_missionStars", new Image[] { Add<Image>(Make("Star", stars), "sprite", starEmpty) });
        }
        if (zone == 0)
            Add<TutorialArrowFirstMission>(Make("TutorialArrow", root));
        root.SetActive(true);
        return root;
    }

    public static void BuildGame()
    {
        GameObject root = Make("BattleUI", null);
        root.SetActive(false);
        GameObject sounds = Make("GameSounds", root);
        Add<GameSounds>(sounds, "_buttonSound", sounds.AddComponent<AudioSource>());
        GameObject attack = Make("ButtonAttack", root);
        GameObject defense = Make("ButtonDefense", root);
        GameObject toggle = Make("AttackBaseToggle", root);
        // Each tactic object carries both an Image and a Button, so the Image that GetComponent
        // finds there is the one passed here. The toggle label starts on the Normal Attack text.
        Add<UnitActionsButtons>(Make("UnitActionsButtons", root),
            "_colorSelected", new Color(1, 0.8f, 0, 1), "_colorSelectable", new Color(1, 1, 1, 1),
            "_imageAttack", attack.AddComponent<Image>(), "_imageDefense", defense.AddComponent<Image>(),
            "_buttonAttack", attack.AddComponent<Button>(), "_buttonDefnse", defense.AddComponent<Button>(),
            "_circleAttack", Make("CircleAttack", attack), "_circleDefense", Make("CircleDefense", defense),
            "_showUnitActionsBackground", Make("DarkBackground", root),
            "_attackBaseToggle", toggle.AddComponent<Toggle>(),
            "_attackBaseToggleText", Add<Text>(Make("Label", toggle), "text", "Normal " + Environment.NewLine + "Attack!"));
        root.SetActive(true);
    }

    /// <summary>
    /// Gives the panel an Animator and two children, Objectives and NeedMoreStars, which start
    /// hidden with one label each. The Objectives child is returned for callers that attach more to
    /// it.
    /// </summary>
    private static T Panel<T>(GameObject root, string name, out GameObject objectives) where T : Component, new()
    {
        GameObject panel = Make(name, root);
        objectives = Make("Objectives", panel);
        GameObject needMoreStars = Make("NeedMoreStars", panel);
        objectives.SetActive(false);
        needMoreStars.SetActive(false);
        return Add<T>(panel, "_UIAnimator", panel.AddComponent<Animator>(),
            "_objectivesUI", objectives, "_objectivesText", Label(objectives, "ObjectivesText"),
            "_needMoreStarsUI", needMoreStars, "_needMoreStarsText", Label(needMoreStars, "NeedMoreStarsText"));
    }

    private static TextMeshProUGUI Label(GameObject parent, string name)
    {
        return Make(name, parent).AddComponent<TextMeshProUGUI>();
    }

    private static GameObject Make(string name, GameObject parent)
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null)
            gameObject.transform.SetParent(parent.transform);
        return gameObject;
    }

    private static T Add<T>(GameObject gameObject, params object[] fields) where T : Component, new()
    {
        T component = gameObject.AddComponent<T>();
        Set(component, fields);
        return component;
    }

    /// <summary>
    /// Sets fields by name, as the engine's loader fills serialized fields: name, value, name, value...
    /// </summary>
    private static void Set(object component, params object[] fields)
    {
        // Reads the fields as name/value pairs, so an odd count throws on the missing value.
        // GetField searches public and non-public instance fields. An unknown name gives null and
        // throws at SetValue, and so does a value of the wrong type.
        for (int i = 0; i < fields.Length; i += 2)
            component.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
    }
}
