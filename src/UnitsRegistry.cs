/*
 * A static table of unit types, each with a prefab path, a troop cost and a build time. Init must
 * run before UnitsInfo is read, because the dictionary is null until then. Each call to Init
 * builds a new dictionary and drops any earlier one.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A plain record for one unit; its fields are public and can be changed after creation.
/// </summary>
public class UnitInfo
{
    public string PrefabPath;
    public int TroopCosts;
    public int BuildTime;

    public UnitInfo(string prefabPath, int troopCosts, int buildTime)
    {
        PrefabPath = prefabPath;
        TroopCosts = troopCosts;
        BuildTime = buildTime;
    }
}
public class UnitsRegistry : MonoBehaviour
{
    /// <summary>
    /// Only the types added in Init are present, so indexing with any other UnitTypes value throws
    /// KeyNotFoundException.
    /// </summary>
    public static Dictionary<UnitTypes, UnitInfo> UnitsInfo;

    public static void Init()
    {
        // Creating a new dictionary first lets Init be called again, since adding the same key
        // twice to one dictionary throws ArgumentException.
        UnitsInfo = new Dictionary<UnitTypes, UnitInfo>();
        // The arguments are prefab path, troop cost and build time, so an Archer costs 70 with a
        // build time of 7.
        UnitsInfo.Add(UnitTypes.GoldMiner, new UnitInfo("Units/GoldMiner", 45, 6));
        UnitsInfo.Add(UnitTypes.UnarmedKnight, new UnitInfo("Units/UnarmedKnight", 30, 6));
        UnitsInfo.Add(UnitTypes.Archer, new UnitInfo("Units/Archer", 70, 7));
        UnitsInfo.Add(UnitTypes.Giant, new UnitInfo("Units/Giant", 120, 7));
        UnitsInfo.Add(UnitTypes.Goblin, new UnitInfo("Units/Goblin", 20, 8));
        UnitsInfo.Add(UnitTypes.Bot, new UnitInfo("Units/Bot", 300, 9));
        UnitsInfo.Add(UnitTypes.Wizard, new UnitInfo("Units/Wizard", 100, 11));
        UnitsInfo.Add(UnitTypes.ShieldKnight, new UnitInfo("Units/ShieldKnight", 80, 12));
        UnitsInfo.Add(UnitTypes.Cavalry, new UnitInfo("Units/Cavalry", 150, 9));
        UnitsInfo.Add(UnitTypes.GoblinCavalry, new UnitInfo("Units/GoblinCavalry", 180, 11));

        // The Alien entries repeat the numbers of their unsuffixed counterparts; for example,
        // GoblinAlien matches Goblin at 20 and 8.
        UnitsInfo.Add(UnitTypes.EnemyViking, new UnitInfo("Units/EnemyViking", 30, 6));
        UnitsInfo.Add(UnitTypes.GoldMinerAlien, new UnitInfo("Units/GoldMinerAlien", 45, 6));
        UnitsInfo.Add(UnitTypes.BotAlien, new UnitInfo("Units/BotAlien", 300, 9));
        UnitsInfo.Add(UnitTypes.GoblinAlien, new UnitInfo("Units/GoblinAlien", 20, 8));
        UnitsInfo.Add(UnitTypes.GiantAlien, new UnitInfo("Units/GiantAlien", 120, 7));

        UnitsInfo.Add(UnitTypes.GoldMinerX, new UnitInfo("Units/GoldMinerX", 20, 5));
        UnitsInfo.Add(UnitTypes.GoblinX, new UnitInfo("Units/GoblinX", 40, 7));
        UnitsInfo.Add(UnitTypes.SpiderX, new UnitInfo("Units/SpiderX", 100, 7));
        UnitsInfo.Add(UnitTypes.CyberBullX, new UnitInfo("Units/CyberBullX", 70, 5));

        // Every entry from here to the end has a cost of 1 and a build time of 1.
        UnitsInfo.Add(UnitTypes.Zombie0, new UnitInfo("Units/Zombie0", 1, 1));
        UnitsInfo.Add(UnitTypes.Zombie1, new UnitInfo("Units/Zombie1", 1, 1));
        UnitsInfo.Add(UnitTypes.SpikyZombie, new UnitInfo("Units/SpikyZombie", 1, 1));
        UnitsInfo.Add(UnitTypes.GiantSpikyZombie, new UnitInfo("Units/GiantSpikyZombie", 1, 1));
        UnitsInfo.Add(UnitTypes.Golem, new UnitInfo("Units/Golem", 1, 1));
        UnitsInfo.Add(UnitTypes.LandSharkArmored, new UnitInfo("Units/LandSharkArmored", 1, 1));
        UnitsInfo.Add(UnitTypes.RadiumZombie, new UnitInfo("Units/RadiumZombie", 1, 1));
        UnitsInfo.Add(UnitTypes.FastRed, new UnitInfo("Units/FastRed", 1, 1));
        UnitsInfo.Add(UnitTypes.GiantSpikyRed, new UnitInfo("Units/GiantSpikyRed", 1, 1));
        UnitsInfo.Add(UnitTypes.LavaGiant, new UnitInfo("Units/LavaGiant", 1, 1));
        UnitsInfo.Add(UnitTypes.LavaGiantL, new UnitInfo("Units/LavaGiantL", 1, 1));
    }



}
