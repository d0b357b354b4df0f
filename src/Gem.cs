using System;
using UnityEngine;

/// <summary>
/// Colour and type of one gem (GemScript.tipLoptice). Each GemScript has its own instance.
/// </summary>
public class Gem
{
	public GemColorEnum gemColor;
	public GemTypeEnum gemType;

	public GemColorEnum GemColor
	{
		get { return gemColor; }
		set { gemColor = value; }
	}

	public GemTypeEnum GemType
	{
		get { return gemType; }
		set { gemType = value; }
	}

	public Gem(GemColorEnum color, GemTypeEnum type)
	{
		gemColor = color;
		gemType = type;
	}

	// Colour bomb.
	public bool IsSpecial()
	{
		return gemType == GemTypeEnum.SpecialSuper;
	}

	public bool IsSpecialMinor()
	{
		return gemType == GemTypeEnum.SpecialHorizontal || gemType == GemTypeEnum.SpecialVertical || gemType == GemTypeEnum.Bomb;
	}

	public bool IsStone()
	{
		return gemType == GemTypeEnum.Stone || gemType == GemTypeEnum.Stone2 || gemType == GemTypeEnum.Stone3;
	}

	// Does not fall, blocks falling past it and cannot be picked. DeadMoveThrough is passed
	// through, so it is not like stone.
	public bool IsLikeStone()
	{
		return IsStone() || gemType == GemTypeEnum.Dead;
	}

	public bool IsDead()
	{
		return gemType == GemTypeEnum.Dead || gemType == GemTypeEnum.DeadMoveThrough;
	}

	// A line sweep clears it. Frozen pieces are thawed instead, the rest are left alone.
	public bool Destroyable()
	{
		return gemType != GemTypeEnum.Frozen && gemType != GemTypeEnum.FrozenKillerBomb && gemType != GemTypeEnum.DropDown && !IsDead();
	}

	public bool Movable()
	{
		return !IsStone() && !IsDead() && gemType != GemTypeEnum.Frozen && gemType != GemTypeEnum.FrozenKillerBomb && gemType != GemTypeEnum.Contagious;
	}

	public bool CanBeContagious()
	{
		return gemType == GemTypeEnum.Normal;
	}

	public bool CanBeTurnedIntoSpecial()
	{
		return gemType == GemTypeEnum.Normal;
	}

	// Colour of the score popup.
	public Color VratiBoju()
	{
		switch (gemColor)
		{
			case GemColorEnum.Red:
				return new Color(1f, 0.2f, 0.2f);
			case GemColorEnum.Blue:
				return new Color(0.2f, 0.5f, 1f);
			case GemColorEnum.Green:
				return new Color(0.2f, 0.9f, 0.2f);
			case GemColorEnum.Yellow:
				return new Color(1f, 0.9f, 0.1f);
			case GemColorEnum.Orange:
				return new Color(1f, 0.55f, 0f);
			case GemColorEnum.Pink:
				return new Color(1f, 0.45f, 0.75f);
			default:
				return Color.white;
		}
	}

	// Upper bound exclusive, as Random.Range(int, int).
	public static T RandomEnum<T>(int min, int max)
	{
		return (T)Enum.ToObject(typeof(T), UnityEngine.Random.Range(min, max));
	}

	// Colour of a cell of the tutorial layout: a digit is the colour number, a letter the first
	// letter of the colour (K black, W white).
	public static int ConvertCharColorToNumber(char c)
	{
		if (c >= '0' && c <= '7')
			return c - '0';
		switch (char.ToUpperInvariant(c))
		{
			case 'R':
				return (int)GemColorEnum.Red;
			case 'B':
				return (int)GemColorEnum.Blue;
			case 'G':
				return (int)GemColorEnum.Green;
			case 'Y':
				return (int)GemColorEnum.Yellow;
			case 'O':
				return (int)GemColorEnum.Orange;
			case 'P':
				return (int)GemColorEnum.Pink;
			case 'K':
				return (int)GemColorEnum.Black;
			case 'W':
				return (int)GemColorEnum.White;
			default:
				return 0;
		}
	}

	// Letter of a collect goal such as "15B". The letters are those of the level layout
	// (GemScript.OfarbajSe); P is a striped piece of either direction.
	public static CollectTypeEnum ReverseTypeFromToChar(string s)
	{
		switch (s.Trim().ToUpperInvariant())
		{
			case "B":
				return CollectTypeEnum.Bomb;
			case "K":
				return CollectTypeEnum.Stone;
			case "R":
				return CollectTypeEnum.Rocket;
			case "H":
				return CollectTypeEnum.SpecialHorizontal;
			case "V":
				return CollectTypeEnum.SpecialVertical;
			case "S":
				return CollectTypeEnum.SpecialSuper;
			case "P":
				return CollectTypeEnum.SpecialVerticalOrSpecialHorizontal;
			default:
				return CollectTypeEnum.NormalGem;
		}
	}

	// Two gems are equal when they make a line together: the same colour, not Black or White,
	// and neither a Jumper (the rule of checkLanacRecursive). The type does not matter otherwise,
	// so a striped or bomb gem lines up with plain gems of its colour.
	public static bool operator ==(Gem a, Gem b)
	{
		if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
			return ReferenceEquals(a, b);
		return a.gemColor == b.gemColor && a.gemColor != GemColorEnum.Black && a.gemColor != GemColorEnum.White
			&& a.gemType != GemTypeEnum.Jumper && b.gemType != GemTypeEnum.Jumper;
	}

	public static bool operator !=(Gem a, Gem b)
	{
		return !(a == b);
	}

	public override bool Equals(object obj)
	{
		return this == (obj as Gem);
	}

	public override int GetHashCode()
	{
		return (int)gemColor;
	}
}
