/// <summary>
/// The kinds of enemy EnemySpawner can spawn.
/// </summary>
public enum EnemyType
{
    footSoldier,
    policeCar,
    tank,
    heli,
    turret
}
