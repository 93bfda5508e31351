/// <summary>
/// The two enemy soldier kinds: SNIPER and SOLDIER.
/// </summary>
public enum EnemySoldierType { SNIPER, SOLDIER }
