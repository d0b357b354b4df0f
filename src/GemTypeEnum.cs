/// <summary>
/// Gem types. The value is also the type code of GemScript.OfarbajSe(int, int): 0 plain,
/// 12 + n jelly of n layers, 15 the piece dropped by verovatnocaPadanja, 17 countdown bomb,
/// 20 chameleon. Basic, Normal, NormalGem and Regular are one plain gem.
/// </summary>
public enum GemTypeEnum
{
	Normal = 0,
	NormalGem = Normal,
	Regular = Normal,
	Basic = Normal,
	SpecialHorizontal = 1,
	SpecialVertical = 2,
	Bomb = 3,
	SpecialSuper = 4,
	Stone = 5,
	Stone2 = 6,
	Stone3 = 7,
	Frozen = 8,
	Dead = 9,
	DeadMoveThrough = 10,
	DropDown = 11,
	Contagious = 12,
	Jelly = 13,
	Jelly2 = 14,
	MagicBreaker = 15,
	Rocket = 16,
	KillerBomb = 17,
	FrozenKillerBomb = 18,
	Jumper = 19,
	Chameleon = 20
}
