/// <summary>
/// Kinds of level mission, checked against MissionNumber on the win screen.
/// </summary>
public enum MissionType
{
	ScoreMore,
	ScoreLess,
	HardScoreMore,
	HardPass,
	HurtLess,
	MaxCombo,
	DestroyPlaneMore,
	DestroyLargeAircraftMore,
	DestroyLandUnitsMore,
	DestroyBoatMore,
	DestroyBatteryMore,
	DestroyBatteryLess
}
