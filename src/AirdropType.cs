/// <summary>
/// A lot of airdrop types
/// </summary>
public enum AirdropType
{
    /// <summary>
    /// Underlying values follow declaration order, so add new kinds at the end.
    /// </summary>
    RandomWeapons,
    Explosions,
    Melee,
}
