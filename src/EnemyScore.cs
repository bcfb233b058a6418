/// <summary>
/// Base points per enemy kind; Score is a boss or a score pickup.
/// </summary>
public enum EnemyScore
{
	Plane = 100,
	Boat = 300,
	Score = 1000
}
