/*
 * Holds static state shared by the map and the battle. The chosen mission, its index, the enemy
 * sprite, the tactic and the attack-base flag live in plain fields for the whole process. The
 * launch, first-mission, tutorial and last-zone values go through PlayerPrefs under the constant
 * keys, and a mission press is broadcast through OnPressMission.
 */
using System;
using UnityEngine;

/// <summary>
/// State shared between the map and the battle; flags that outlive a session are kept in
/// PlayerPrefs.
/// </summary>
public static class GameModel
{
    private const string FIRST_LAUNCH = "FIRST_LAUNCH";
    private const string FIRST_MISSION_PRESSED = "FIRST_MISSION_PRESSED";
    private const string TUTORIAL_FINISHED = "TUTORIAL_FINISHED";
    private const string LAST_PLAYED_ZONE = "LAST_PLAYED_ZONE";

    public static event Action OnPressMission;
    public static bool LoggedAppLaunch;
    public static LocationInfo LocationInfo;
    public static int CurrentLocationIndex;
    public static Sprite EnemyHouseSprite;
    public static bool PlayerAttackBase;
    public static TacticTypes PlayerTactic;

    public static bool FirstLaunch
    {
        // Defaults to true, so a first launch is assumed until something stores false.
        get { return PlayerPrefsX.GetBool(FIRST_LAUNCH, true); }
        set { PlayerPrefsX.SetBool(FIRST_LAUNCH, value); }
    }

    public static bool FirstMissionPressed
    {
        get { return PlayerPrefsX.GetBool(FIRST_MISSION_PRESSED, false); }
        set { PlayerPrefsX.SetBool(FIRST_MISSION_PRESSED, value); }
    }

    public static bool TutorialFinished
    {
        get { return PlayerPrefsX.GetBool(TUTORIAL_FINISHED, false); }
    }

    public static int LastPlayedZone
    {
        // Zone 0 is the default when no zone has been saved.
        get { return PlayerPrefs.GetInt(LAST_PLAYED_ZONE, 0); }
        set { PlayerPrefs.SetInt(LAST_PLAYED_ZONE, value); }
    }

    public static void OnPressMissionInvoke()
    {
        // An event with no subscribers is null, so the check keeps an unanswered press from
        // throwing.
        if (OnPressMission != null)
            OnPressMission();
    }

    public static void OnPlayerSelectAttackInvoke()
    {
        PlayerTactic = TacticTypes.Attack;
    }

    public static void OnPlayerSelectDefenseInvoke()
    {
        PlayerTactic = TacticTypes.Defend;
    }
}
