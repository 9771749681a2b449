/// <summary>
/// The player's tactic in battle; a battle opens on defence.
/// </summary>
public enum TacticTypes
{
    Defend,
    Attack
}
