/*
 * Drives the example scenes through Program's command and frame helpers and checks what the UI and
 * GameModel end up holding. The constructor resets PlayerPrefs, the GameModel statics and the
 * mission registry, sends console output into _log and registers the scenes, so each test starts
 * alike. Tests mark missions complete straight in the registry, load a scene and run commands, and
 * check nothing until Program.Frames has run.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Xunit;

// The stand-in engine keeps static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the example's scenes and drives them with its commands, from clean PlayerPrefs
/// and statics.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Collects everything written to the console, Debug.Log included, so tests can count logged
    /// lines with Regex.
    /// </summary>
    private readonly StringWriter _log = new StringWriter();

    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        GameModel.LoggedAppLaunch = false;
        GameModel.LocationInfo = null;
        GameModel.CurrentLocationIndex = 0;
        GameModel.EnemyHouseSprite = null;
        GameModel.PlayerAttackBase = false;
        GameModel.PlayerTactic = TacticTypes.Defend;
        LocationMissionRegistry.Init();
        Console.SetOut(_log);
        Scenes.Register();
    }

    [Fact]
    public void MapStartShowsTheLastZoneAndAnnouncesAnUnlockedZoneOnce()
    {
        Load(Scenes.Map);
        Assert.Equal("Green Hills", Text("ZoneName"));
        // With one of zone 0's three missions done, the next load shows 1/3 and no unlock
        // notification.
        CompleteMissions(0, 1);
        Load(Scenes.Map);
        Assert.Equal("1/3", Text("CollectedStars"));
        Assert.Null(Program.Shown("NotificationWindow"));
        // With all three done, this load announces Dry Canyon and opens on it. The load after that
        // shows it again, without the notification, at 0/3.
        CompleteMissions(0, 3);
        Load(Scenes.Map);
        Assert.Equal("You have unlocked Dry Canyon !", Text("NotificationText"));
        Assert.Equal("Dry Canyon", Text("ZoneName"));
        Load(Scenes.Map);
        Assert.Null(Program.Shown("NotificationWindow"));
        Assert.Equal("Dry Canyon", Text("ZoneName"));
        Assert.Equal("0/3", Text("CollectedStars"));
        // Four map loads still log First Launch! just once.
        Assert.Single(Regex.Matches(_log.ToString(), "First Launch!"));
    }

    [Fact]
    public void ZoneArrowsWrapAndALockedZoneTellsTheStarsMissing()
    {
        Load(Scenes.Map);
        // Mission 0 is opened first so that prev can be seen closing the objectives panel.
        Run("mission 0");
        // From the first zone, prev wraps to the last, Fire Mountain, which is locked: its buttons
        // are hidden and the text names Snow Peaks.
        Run("prev");
        Assert.Equal("ObjectivesUIClose", Program.Shown("ObjectivesUINew").GetComponent<Animator>().CurrentState);
        Assert.Equal("Fire Mountain", Text("ZoneName"));
        Assert.Null(Program.Shown("Buttons"));
        Assert.Equal("Get more stars in Snow Peaks first", Text("ZoneLockedText"));
        Run("next");
        Assert.Equal("Green Hills", Text("ZoneName"));
        Assert.NotNull(Program.Shown("Buttons"));
        Assert.Null(Program.Shown("ZoneLocked"));
        // With 1 mission of zone 0 done, the next zone asks for 2 more stars. With 2 done it asks
        // for 1, in the singular.
        CompleteMissions(0, 1);
        Run("next");
        Assert.Equal("Get 2 more stars in Green Hills first", Text("ZoneLockedText"));
        CompleteMissions(0, 2);
        // Leaving and re-entering the locked zone makes it show its text again after the star
        // count changed.
        Run("prev");
        Run("next");
        Assert.Equal("Get 1 more star in Green Hills first", Text("ZoneLockedText"));
    }

    [Fact]
    public void MissionButtonShowsItsObjectivesAndRemovesTheTutorialArrowForGood()
    {
        // With one mission done, mission 0 shows a full star and mission 1 appears, but mission 2
        // does not.
        CompleteMissions(0, 1);
        Load(Scenes.Map);
        Assert.Equal("StarFull", Program.Shown("Mission0").GetComponent<Image>().sprite.name);
        Assert.NotNull(Program.Shown("Mission1"));
        Assert.Null(Program.Shown("Mission2"));
        Assert.NotNull(Program.Shown("TutorialArrow"));
        // The first mission press removes the tutorial arrow, and it is still gone after the next
        // load.
        Run("mission 0");
        Assert.Equal("Destroy the enemy castle!", Text("ObjectivesText"));
        Assert.Equal(57, Program.Shown("ObjectivesText").GetComponent<TextMeshProUGUI>().fontSize);
        Assert.Equal("Mission0-0", Program.Shown("ObjectiveIcon").GetComponent<Image>().sprite.name);
        Assert.Null(Program.Shown("TutorialArrow"));
        Run("mission 1");
        Assert.Equal(48, Program.Shown("ObjectivesText").GetComponent<TextMeshProUGUI>().fontSize);
        // SelectCircle moves onto the pressed button, which for zone 0, mission 1 is (200, 0, 0).
        Assert.Equal(Program.Shown("Mission1").transform.position, Program.Shown("SelectCircle").transform.position);
        Assert.Equal("Mission0-1", GameModel.EnemyHouseSprite.name);
        Load(Scenes.Map);
        Assert.Null(Program.Shown("TutorialArrow"));
    }

    [Fact]
    public void LocationButtonNewShowsItsStarsWhenUnlockedAndOpensTheObjectivesPanel()
    {
        // At the start only the first LocationButtonNew is shown, and old 0 opens ObjectivesUI,
        // the panel built first in BuildMap.
        Load(Scenes.Map);
        Assert.Equal("MissionNew0", Program.Shown("Stars").transform.parent.gameObject.name);
        Assert.Null(Program.Shown("MissionNew1"));
        Run("old 0");
        Assert.Equal("ObjectivesUI", Program.Shown("Objectives").transform.parent.gameObject.name);
        Assert.Equal("ObjectivesUIAppear", Program.Shown("ObjectivesUI").GetComponent<Animator>().CurrentState);
    }

    [Fact]
    public void MissionPickedWithLocationButtonNewIsTheOneStarted()
    {
        // The later pick wins: mission 1, then mission 0 through the other button, starts mission
        // 0.
        CompleteMissions(0, 1);
        Load(Scenes.Map);
        Run("mission 1");
        Run("old 0");
        Run("start");
        Assert.Same(LocationMissionRegistry.GetLocationInfo(0, 0), GameModel.LocationInfo);
        Assert.Equal(0, GameModel.CurrentLocationIndex);
        Assert.NotNull(Program.Shown("DarkBackground"));
    }

    [Fact]
    public void StartMissionLoadsTheBattleAfterOneSecondWithThePick()
    {
        // With zone 0 complete the map opens on zone 1, so prev goes back to zone 0 before mission
        // 1 is picked.
        CompleteMissions(0, 3);
        Load(Scenes.Map);
        Run("prev");
        Run("mission 1");
        Program.Command("start");
        // 54 frames of 1/60 s make 0.9 s of game time, short of the one-second delay, so the scene
        // is still Map.
        for (int frame = 0; frame < 54; frame++)
            EngineHost.Step(1f / 60);
        Assert.Equal(Scenes.Map, EngineHost.SceneName);
        Program.Frames();
        Assert.Equal(Scenes.Game, EngineHost.SceneName);
        Assert.Same(LocationMissionRegistry.GetLocationInfo(0, 1), GameModel.LocationInfo);
        Assert.Equal(0, GameModel.LastPlayedZone);
        Assert.Equal(1, GameModel.CurrentLocationIndex);
        Assert.Null(Program.Shown("DarkBackground"));
    }

    [Fact]
    public void TacticButtonsHighlightTheirTacticAndTheToggleFollowsAttack()
    {
        GameModel.LocationInfo = LocationMissionRegistry.GetLocationInfo(0, 1);
        Load(Scenes.Game);
        Image attack = Program.Shown("ButtonAttack").GetComponent<Image>();
        Image defense = Program.Shown("ButtonDefense").GetComponent<Image>();
        // PlayerTactic starts on Defend, so defense is the selected image at first and its colour
        // stands for selected.
        Color selected = defense.color;
        Assert.True(attack.GetComponent<Button>().enabled);
        Assert.False(defense.GetComponent<Button>().enabled);
        Assert.Null(Program.Shown("AttackBaseToggle"));
        Run("attack");
        Assert.Equal(selected, attack.color);
        Assert.NotEqual(selected, defense.color);
        Assert.False(attack.GetComponent<Button>().enabled);
        Assert.True(defense.GetComponent<Button>().enabled);
        Assert.NotNull(Program.Shown("CircleAttack"));
        Assert.Null(Program.Shown("CircleDefense"));
        // Each toggle flips PlayerAttackBase and swaps the label between its two texts.
        Run("toggle");
        Assert.True(GameModel.PlayerAttackBase);
        Assert.Equal("Attack " + Environment.NewLine + "Base!", Program.Shown("Label").GetComponent<Text>().text);
        Run("toggle");
        Assert.False(GameModel.PlayerAttackBase);
        Assert.Equal("Normal " + Environment.NewLine + "Attack!", Program.Shown("Label").GetComponent<Text>().text);
        Run("defend");
        Assert.Null(Program.Shown("AttackBaseToggle"));
        Assert.Equal(selected, defense.color);
        Assert.True(attack.GetComponent<Button>().enabled);
    }

    [Fact]
    public void WinningAMissionGivesItsStarAndLogsItsCompletionOnce()
    {
        Load(Scenes.Map);
        Run("mission 0");
        Run("start");
        // A second win of the same mission must not log its completion again.
        Run("win");
        Assert.Equal("1/3", Text("CollectedStars"));
        Run("mission 0");
        Run("start");
        Run("win");
        Assert.Single(Regex.Matches(_log.ToString(), "Completed Zone0Mission0"));
    }

    [Fact]
    public void UnitsRegistryInitTwiceGivesTheSameTableOfEveryUnitType()
    {
        // Init twice must leave exactly one entry per UnitTypes value, each with the prefab path
        // Units/<type>.
        UnitsRegistry.Init();
        UnitsRegistry.Init();
        Assert.Equal(Enum.GetValues<UnitTypes>().Length, UnitsRegistry.UnitsInfo.Count);
        foreach (UnitTypes unitType in UnitsRegistry.UnitsInfo.Keys)
            Assert.Equal("Units/" + unitType, UnitsRegistry.UnitsInfo[unitType].PrefabPath);
    }

    [Fact]
    public void WaterAlphaRisesAndTurnsBackAtOne()
    {
        // Loaded without Program.Frames, so only these steps pass time. Alpha goes 0.25, then
        // 0.75, then stops at 1 rather than 1.25, then falls back to 0.75 after another quarter
        // second.
        EngineHost.Load(Scenes.Map);
        FieldInfo field = typeof(WaterFade).GetField("_material", BindingFlags.Instance | BindingFlags.NonPublic);
        Material water = (Material)field.GetValue(Program.Find<WaterFade>());
        EngineHost.Step(0.25f);
        Assert.Equal(0.25f, water.color.a);
        EngineHost.Step(0.5f);
        Assert.Equal(0.75f, water.color.a);
        EngineHost.Step(0.5f);
        Assert.Equal(1f, water.color.a);
        EngineHost.Step(0.25f);
        Assert.Equal(0.75f, water.color.a);
    }

    [Fact]
    public void EscapeQuitsAndOutroLoadsItsScene()
    {
        Load(Scenes.Map);
        // esc only raises EngineHost's HasQuit flag. outro asks for a scene named Outro0, which
        // loads although no builder is registered for it.
        Run("esc");
        Assert.True(EngineHost.HasQuit);
        Run("outro");
        Assert.Equal("Outro0", EngineHost.SceneName);
    }

    /// <summary>
    /// Every load and command is followed by Program.Frames before anything is checked.
    /// </summary>
    private static void Load(string scene)
    {
        EngineHost.Load(scene);
        Program.Frames();
    }

    private static void Run(string command)
    {
        Program.Command(command);
        Program.Frames();
    }

    private static string Text(string name)
    {
        return Program.Shown(name).GetComponent<TextMeshProUGUI>().text;
    }

    private static void CompleteMissions(int zone, int count)
    {
        // Marks the first count missions of the zone complete on the registry's LocationInfo
        // objects, without playing them.
        for (int index = 0; index < count; index++)
            LocationMissionRegistry.GetLocationInfo(zone, index).IsCompleted = true;
    }
}
