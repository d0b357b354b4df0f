/// <summary>
/// Mission types, one for each mission name of the level file. PointsTurns is 0, the type an
/// unknown name falls back to.
/// </summary>
public enum GameTypes
{
	PointsTurns = 0,
	PointsTime,
	BringDownTurns,
	BringDownTime,
	CollectTurns,
	CollectTime,
	JellyTurns,
	JellyTime,
	RocketTurns,
	RocketTime,
	BalanceTurns,
	BalanceTime,
	DigTurns,
	DigTime
}
