/// <summary>
/// The cell kinds of a sky-mode layout row (SkyModePrefabConfig): floor, gap, food, jump pad and
/// the obstacles, standing or moving left, right, up, swinging or crossing the whole row.
/// </summary>
public enum PT
{
    Empty, Ground, Food, Obs, Jump, Le_Obs, Ri_Obs, Up_Obs, R2L_Obs, L2R_Obs, L5R_Obs
}

/// <summary>How a sky-mode obstacle moves (SkyModeObstacleControl).</summary>
public enum ObstacleStatus
{
    Default, Left, Right, Up, LoopRightLeft, LoopLeftRight, LoopAllLine
}

/// <summary>The kinds of object SkyModeGenerator builds and pools.</summary>
public enum ObjType
{
    Empty, Ground, Food, Obs, Jump
}
