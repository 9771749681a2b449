/*
 * Holds the fixed settings of one mission location (background, castles, unlock stars, text, unit
 * types and start gold) and keeps its progress in PlayerPrefsX under keys built from a unique
 * name. Completion is read and written through IsCompleted. OnLogLevelComplete sends a completion
 * analytics event at most once per name, and a separate stored flag keeps that across sessions.
 */
using UnityEngine;

public class LocationInfo
{
    private int _backgroundIndex;
    private int _playerCastleIndex;
    private int _opponentCastleIndex;
    private int _starsToUnlock;
    /// <summary>
    /// This is the base of every stored key, so two locations with the same name share their
    /// completion and logging state.
    /// </summary>
    private string _uniquePrefsName;
    private const string COMPLETE = "COMPLETE";
    private const string LOCKED = "LOCKED";
    private const string LOG_COMPLETE = "LOG_COMPLETE";
    private string _missionText;
    private int _playerAvailableUnitTypes;
    private int _playerStartGold;
    private bool _showUnitActionsDarkBackground;
    private int _opponentStartGold;
    /// <summary>
    /// This shorter form fixes the opponent's starting gold at 100 and copies the other fields as
    /// given.
    /// </summary>
    public LocationInfo(string prefsUniqueName, int backgroundIndex, int playerCastleIndex, int opponentCastleIndex, int starsToUnlock, string missionText, int playerAvailableUnitTypes, int playerStartGold, bool showUnitActionsDarkBackground)
    {
        _backgroundIndex = backgroundIndex;
        _playerCastleIndex = playerCastleIndex;
        _opponentCastleIndex = opponentCastleIndex;
        _starsToUnlock = starsToUnlock;
        _uniquePrefsName = prefsUniqueName;
        _missionText = missionText;
        _playerAvailableUnitTypes = playerAvailableUnitTypes;
        _playerStartGold = playerStartGold;
        _showUnitActionsDarkBackground = showUnitActionsDarkBackground;
        _opponentStartGold = 100;
    }
    public LocationInfo(string prefsUniqueName, int backgroundIndex, int playerCastleIndex, int opponentCastleIndex, int starsToUnlock, string missionText, int playerAvailableUnitTypes, int playerStartGold, bool showUnitActionsDarkBackground, int opponentStartGold)
    {
        _backgroundIndex = backgroundIndex;
        _playerCastleIndex = playerCastleIndex;
        _opponentCastleIndex = opponentCastleIndex;
        _starsToUnlock = starsToUnlock;
        _uniquePrefsName = prefsUniqueName;
        _missionText = missionText;
        _playerAvailableUnitTypes = playerAvailableUnitTypes;
        _playerStartGold = playerStartGold;
        _showUnitActionsDarkBackground = showUnitActionsDarkBackground;
        _opponentStartGold = opponentStartGold;
    }

    /// <summary>
    /// The flag key puts the name after its prefix, while the completion key puts it first, so a
    /// name such as "Z1" yields "LOG_COMPLETEZ1" and "Z1COMPLETE". Once the first flag is set,
    /// later calls send nothing.
    /// </summary>
    public void OnLogLevelComplete()
    {
        if (!PlayerPrefsX.GetBool(LOG_COMPLETE + _uniquePrefsName, false))
        {
            AnalyticsIntegration.LogEvent("Completed " + _uniquePrefsName);
            PlayerPrefsX.SetBool(LOG_COMPLETE + _uniquePrefsName, true);
        }
    }

    public int PlayerStartGold { get { return _playerStartGold; } }
    public int OpponentStartGold { get { return _opponentStartGold; } }
    public int PlayerAvailableUnitTypes { get { return _playerAvailableUnitTypes; } }
    public int StarsToUnlock { get { return _starsToUnlock; } }
    public int BackgroundIndex { get { return _backgroundIndex; } }
    public int PlayerCastleIndex { get { return _playerCastleIndex; } }
    public int OpponentCastleIndex { get { return _opponentCastleIndex; } }
    public string MissionText { get { return _missionText; } }
    public bool ShowUnitActionsDarkBackground { get { return _showUnitActionsDarkBackground; } }
    /// <summary>
    /// Nothing is cached here: each read and write goes straight to PlayerPrefsX, and a key that
    /// was never set reads as false.
    /// </summary>
    public bool IsCompleted
    {
        get { 
               return PlayerPrefsX.GetBool(_uniquePrefsName + COMPLETE, false);
        }
        set { 
                PlayerPrefsX.SetBool(_uniquePrefsName + COMPLETE, value);
        }
    }
}
