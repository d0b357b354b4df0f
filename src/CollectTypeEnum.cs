/// <summary>
/// What a collect or balance goal counts. All, NormalGem and Candy are one value: a goal of gems
/// of one colour. The other names are matched against GemTypeEnum names by Contains.
/// </summary>
public enum CollectTypeEnum
{
	All = 0,
	NormalGem = All,
	Candy = All,
	Bomb = 1,
	Stone = 2,
	Rocket = 3,
	SpecialHorizontal = 4,
	SpecialVertical = 5,
	SpecialSuper = 6,
	SpecialVerticalOrSpecialHorizontal = 7
}
