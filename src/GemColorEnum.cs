/// <summary>
/// Gem colours. The playable colours are 0 to brojRazlBoja - 1 and come first, in the order of
/// InGameManager.Sprites. Black and White never match and lie above them; jelly uses 7.
/// </summary>
public enum GemColorEnum
{
	Red = 0,
	Blue = 1,
	Green = 2,
	Yellow = 3,
	Orange = 4,
	Pink = 5,
	Black = 6,
	White = 7
}
