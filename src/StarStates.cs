/// <summary>
/// Star tier being played, compared as int with InGameManager.startStars. -1 means not chosen
/// yet.
/// </summary>
public enum StarStates
{
	NeogranicenaMogucnost = -1,
	JednaZvezdica = 1,
	DveZvezdice = 2,
	TriZvezdice = 3
}
