/*
 * Holds the map's fixed tables of zones and missions and works out locking from completion flags
 * each time it is asked, caching nothing. Init has to run first, since every query indexes the
 * lists it builds, and an out-of-range zone or mission throws. Only the zone-unlocked notification
 * flag is stored, per zone, through PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The map's zones and missions. A star is a completed mission; a zone opens once every mission of
/// the zone before it is completed.
/// </summary>
public static class LocationMissionRegistry
{
    private const string ZONE_UNLOCKED_NOTIFICATION = "ZONE_UNLOCKED_NOTIFICATION";
    public static string[] ZoneNames;
    public static List<List<LocationInfo>> LocationInfoList;

    public static void Init()
    {
        // The order of these names fixes the zone indexes, and one mission list is made per name.
        ZoneNames = new string[] { "Green Hills", "Dry Canyon", "Snow Peaks", "Fire Mountain" };
        LocationInfoList = new List<List<LocationInfo>>();
        foreach (string zoneName in ZoneNames)
            LocationInfoList.Add(new List<LocationInfo>());

        // Prefs name, background, player castle, opponent castle, stars to unlock, mission text,
        // available unit types, player start gold, dark background behind the tactic buttons.
        LocationInfoList[0].Add(new LocationInfo("Zone0Mission0", 0, 0, 0, 0, "Destroy the enemy castle!", 2, 100, true));
        // Within each zone the stars to unlock run 0, 1, 2, so each mission opens once that many
        // of its zone's missions are completed.
        LocationInfoList[0].Add(new LocationInfo("Zone0Mission1", 0, 0, 1, 1, "Train archers and destroy the enemy castle", 3, 100, false));
        LocationInfoList[0].Add(new LocationInfo("Zone0Mission2", 0, 0, 2, 2, "Defend your castle!", 4, 150, false));
        LocationInfoList[1].Add(new LocationInfo("Zone1Mission0", 1, 1, 3, 0, "Cross the canyon", 5, 150, false));
        LocationInfoList[1].Add(new LocationInfo("Zone1Mission1", 1, 1, 4, 1, "Stop the raiders before they reach your gold mines", 6, 200, false, 150));
        LocationInfoList[1].Add(new LocationInfo("Zone1Mission2", 1, 1, 5, 2, "Beat the giants!", 7, 200, false, 200));
        LocationInfoList[2].Add(new LocationInfo("Zone2Mission0", 2, 2, 6, 0, "Survive the cold", 8, 200, false, 200));
        LocationInfoList[2].Add(new LocationInfo("Zone2Mission1", 2, 2, 7, 1, "Hold the mountain pass against the alien army", 9, 250, false, 250));
        LocationInfoList[2].Add(new LocationInfo("Zone2Mission2", 2, 2, 8, 2, "Destroy the alien base!", 10, 250, false, 300));
        LocationInfoList[3].Add(new LocationInfo("Zone3Mission0", 3, 3, 9, 0, "Walk on fire", 11, 300, false, 300));
        LocationInfoList[3].Add(new LocationInfo("Zone3Mission1", 3, 3, 10, 1, "Defeat the lava giants at the mouth of the volcano", 12, 300, false, 350));
        LocationInfoList[3].Add(new LocationInfo("Zone3Mission2", 3, 3, 11, 2, "Win the last battle!", 13, 350, false, 400));
    }

    public static LocationInfo GetLocationInfo(int zone, int index)
    {
        return LocationInfoList[zone][index];
    }

    public static int GetStarsCount(int zone)
    {
        // Counts any completed missions, not particular ones, so one finished mission in a zone
        // gives a count of 1 whichever it is.
        int stars = 0;
        foreach (LocationInfo locationInfo in LocationInfoList[zone])
            if (locationInfo.IsCompleted)
                stars++;
        return stars;
    }

    public static int GetStarsMax(int zone)
    {
        return LocationInfoList[zone].Count;
    }

    public static bool GetIsLocationLocked(int zone, int index)
    {
        // A mission is locked while its zone is locked or its zone has fewer stars than it asks
        // for. For example, zone 0 with one star opens Zone0Mission1 (needs 1) but keeps
        // Zone0Mission2 (needs 2) locked.
        return IsZoneLocked(zone) || GetStarsCount(zone) < GetLocationInfo(zone, index).StarsToUnlock;
    }

    /// <summary>
    /// Zone 0 is always open; another opens when the zone before it is open and has all its stars.
    /// </summary>
    public static bool IsZoneLocked(int zone)
    {
        // The zone > 0 test ends the recursion, which walks back through every earlier zone.
        return zone > 0 && (IsZoneLocked(zone - 1) || GetNeededStarsToUnlockZone(zone) > 0);
    }

    public static int GetNeededStarsToUnlockZone(int zone)
    {
        // Reads zone − 1, so it needs zone ≥ 1; IsZoneLocked only calls it past its zone > 0 test.
        // For zone 2, with 3 missions in zone 1 and 2 of them completed, this gives 3 − 2 = 1, so
        // zone 2 stays locked.
        return GetStarsMax(zone - 1) - GetStarsCount(zone - 1);
    }

    public static bool IsZoneUnlockedNotificationShowed(int zone)
    {
        // The key is the constant plus the zone number, for example ZONE_UNLOCKED_NOTIFICATION2
        // for zone 2. An unset key reads as false, and nothing here clears it once set.
        return PlayerPrefsX.GetBool(ZONE_UNLOCKED_NOTIFICATION + zone, false);
    }

    public static void SetZoneUnlockedNotificationShowed(int zone)
    {
        PlayerPrefsX.SetBool(ZONE_UNLOCKED_NOTIFICATION + zone, true);
    }
}
