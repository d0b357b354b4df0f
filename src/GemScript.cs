using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One piece of the board, on the gem prefab "Loptica"; the jelly layer uses the same prefab.
/// The manager starts a move or a pop by setting krecemSe and adding the piece to
/// brojLopticaKojeSeKrecu; the piece moves, pops and takes itself off that list.
/// </summary>
public class GemScript : MonoBehaviour
{
	public static bool moveEnd = false;

	public Gem tipLoptice;
	public SpriteRenderer sprtRenderer;
	// Looks of the special pieces, one a colour (the plain ones are InGameManager.Sprites).
	public Sprite[] horizontalneSprites;
	public Sprite[] vertikalneSprites;
	public Sprite[] bombeSprites;
	public Sprite superSprite;
	// Looks of the obstacles: frozen pieces one a colour, stones one a layer.
	public Sprite[] frozenSprites;
	public Sprite[] stoneSprites;
	public Sprite deadSprite;
	public Sprite contagiousSprite;

	public bool krecemSe = false;
	public bool cuSeKrecem = false;
	public Vector2 polozajUmatrici;
	public Vector2 targetPolozajUmatrici;
	public Vector2 smerKretanja;
	public float brzinaKretanja;
	// Waypoints of a move; the last one is the target. A negated waypoint is a teleport jump.
	public Vector2[] Path;

	// Set together with krecemSe, it means pop instead of move.
	public bool lanacUspesan = false;
	public bool vecProverena = false;
	public int redniBrojUlancu = 0;
	public bool markedForDestroy = false;
	public bool dontDestroyThisTurn = false;
	public bool dontNotifyNeighbours = false;
	public bool dontShuffle = false;
	public bool superRegularDestroy = false;
	public bool ubijaCrna = false;
	public bool soundPusten = false;

	public int pointValue = 20;
	public int bombCounter = 0;
	public bool jumperStun = false;
	public bool imobializeStune = false;

	static InGameManager menadzer;
	static GemScript selektovana;
	static Vector2 selektovanaPozicija;
	static bool prevlacenje = false;
	// Goes up each time the moving list empties, which ends one pass of pops or moves.
	static int krug = 0;

	int tackaPutanje = 0;
	bool letim = false;
	Vector3 ciljLeta;
	bool unistiPosleLeta = false;
	float krajPucanja = 0f;
	int krugZastite = -1;
	float vremeZastite = -1f;
	bool eksplodirajPonovo = false;
	bool bombaOdbrojava = false;
	bool bombaIstekla = false;
	bool pratiKrajPoteza = false;
	bool skacem = false;
	GameObject oznaka;

	// The manager has no singleton; it sits on the main camera of "GameScene".
	InGameManager M
	{
		get
		{
			if (menadzer == null)
				menadzer = Camera.main.GetComponent<InGameManager>();
			return menadzer;
		}
	}

	static List<GemScript> Lista
	{
		get { return InGameManager.brojLopticaKojeSeKrecu; }
	}

	void Awake()
	{
		if (transform.childCount > 0)
			sprtRenderer = transform.GetChild(0).GetComponent<SpriteRenderer>();
		if (sprtRenderer == null)
			sprtRenderer = GetComponent<SpriteRenderer>();
	}

	void Update()
	{
		if (letim)
		{
			Leti();
			return;
		}
		if (markedForDestroy)
		{
			if (krajPucanja > 0f)
				Pucaj();
			return;
		}
		if (krecemSe)
		{
			if (tipLoptice != null && (lanacUspesan || eksplodirajPonovo))
				PocniPucanje();
			else
				Kreci();
			return;
		}
		if (tipLoptice != null)
			Miruj();
	}

	void OnDestroy()
	{
		if (bombaOdbrojava)
			InGameManager.EndOfMove -= NaPotez;
		if (pratiKrajPoteza)
			InGameManager.EndOfMoveRocket -= NaKrajPoteza;
		IzadjiIzListe();
	}

	#region Kretanje

	void Kreci()
	{
		Vector3 cilj;
		if (Path != null && tackaPutanje < Path.Length)
		{
			Vector2 tacka = Path[tackaPutanje];
			if (tacka.x < 0f || tacka.y < 0f)
			{
				// Teleport: the piece appears at the cell instead of sliding there.
				transform.position = new Vector3(-tacka.x, -tacka.y, transform.position.z);
				tackaPutanje++;
				if (tackaPutanje >= Path.Length)
					Stigao();
				return;
			}
			cilj = new Vector3(tacka.x, tacka.y, transform.position.z);
		}
		else
			cilj = new Vector3(targetPolozajUmatrici.x, targetPolozajUmatrici.y, transform.position.z);

		float brzina = brzinaKretanja > 0f ? brzinaKretanja : 10f;
		transform.position = Vector3.MoveTowards(transform.position, cilj, brzina * Time.deltaTime);
		if (transform.position == cilj)
		{
			if (Path != null && tackaPutanje < Path.Length)
			{
				tackaPutanje++;
				if (tackaPutanje < Path.Length)
					return;
			}
			Stigao();
		}
	}

	// End of a move: the piece takes its new cell in glavnaMatrica and leaves the moving list.
	void Stigao()
	{
		Vector2 kraj = (Path != null && Path.Length > 0) ? Path[Path.Length - 1] : targetPolozajUmatrici;
		Vector2 stara = polozajUmatrici;
		transform.position = new Vector3(kraj.x, kraj.y, transform.position.z);
		Path = null;
		tackaPutanje = 0;
		krecemSe = false;
		lanacUspesan = false;
		vecProverena = false;
		polozajUmatrici = targetPolozajUmatrici = kraj;
		IzadjiIzListe();

		InGameManager m = M;
		if (m.glavnaMatrica == null)
			return;
		if (skacem)
		{
			skacem = false;
			if (m.jumping > 0)
				m.jumping--;
			m.proveriLance = true;
		}
		if (JeZele())
			return;
		if (UTabli(stara) && m.glavnaMatrica[(int)stara.x, (int)stara.y] == this)
			m.glavnaMatrica[(int)stara.x, (int)stara.y] = null;
		if (!UTabli(kraj))
		{
			// Pushed off the top by the dig move.
			if (kraj.y >= m.brojVrsta)
			{
				markedForDestroy = true;
				Destroy(gameObject);
			}
			return;
		}
		m.glavnaMatrica[(int)kraj.x, (int)kraj.y] = this;

		if (tipLoptice != null && tipLoptice.GemType == GemTypeEnum.DropDown && m.bringDownEndPos != null
			&& (int)kraj.x < m.bringDownEndPos.Length && m.bringDownEndPos[(int)kraj.x] == (int)kraj.y)
		{
			markedForDestroy = true;
			m.glavnaMatrica[(int)kraj.x, (int)kraj.y] = null;
			m.BringDownStuff(this);
			m.proveriRupe = true;
			Destroy(gameObject);
		}
	}

	void Krenu(Vector2 cilj)
	{
		Path = null;
		tackaPutanje = 0;
		lanacUspesan = false;
		targetPolozajUmatrici = cilj;
		smerKretanja = new Vector2(cilj.x > polozajUmatrici.x ? 1f : (cilj.x < polozajUmatrici.x ? -1f : 0f), cilj.y > polozajUmatrici.y ? 1f : (cilj.y < polozajUmatrici.y ? -1f : 0f));
		brzinaKretanja = InGameManager.brzinaRokade;
		krecemSe = true;
		UdjiUListu();
	}

	// The two pieces trade cells; glavnaMatrica is swapped at once, as in a player's swap.
	void ZameniMesta(GemScript drugi)
	{
		InGameManager m = M;
		Vector2 a = polozajUmatrici;
		Vector2 b = drugi.polozajUmatrici;
		m.glavnaMatrica[(int)a.x, (int)a.y] = drugi;
		m.glavnaMatrica[(int)b.x, (int)b.y] = this;
		Krenu(b);
		drugi.Krenu(a);
	}

	void OdletiDo(Vector3 cilj, bool unisti)
	{
		krecemSe = false;
		lanacUspesan = false;
		Path = null;
		tackaPutanje = 0;
		IzadjiIzListe();
		StopAnimTip();
		SelektujSe(false);
		letim = true;
		ciljLeta = cilj;
		unistiPosleLeta = unisti;
	}

	void Leti()
	{
		transform.position = Vector3.MoveTowards(transform.position, ciljLeta, 15f * Time.deltaTime);
		if (transform.position == ciljLeta)
		{
			letim = false;
			if (unistiPosleLeta)
			{
				markedForDestroy = true;
				Destroy(gameObject);
			}
		}
	}

	Vector3 IzvanTable()
	{
		return new Vector3((M.brojKolona - 1) / 2f, -1.65f, transform.position.z);
	}

	// Shuffle: leave the board; MoveBack brings the piece to the cell the manager gave it.
	public void MoveOut()
	{
		OdletiDo(IzvanTable(), false);
	}

	public void MoveBack()
	{
		letim = false;
		Path = null;
		tackaPutanje = 0;
		lanacUspesan = false;
		brzinaKretanja = InGameManager.brzinaPada;
		krecemSe = true;
		UdjiUListu();
	}

	// Restart: the old pieces leave and are destroyed, the new ones fly in from outside.
	public void MoveOutRestart()
	{
		OdletiDo(IzvanTable(), true);
	}

	public void MoveBackRestart()
	{
		MoveBack();
	}

	// Dig: one row up. The cell is taken on arrival, so the manager still reads the old rows
	// while it builds the new bottom row.
	public void MoveFieldUp()
	{
		Path = null;
		tackaPutanje = 0;
		lanacUspesan = false;
		targetPolozajUmatrici = new Vector2(polozajUmatrici.x, polozajUmatrici.y + 1f);
		smerKretanja = new Vector2(0f, 1f);
		brzinaKretanja = InGameManager.brzinaPada;
		krecemSe = true;
		UdjiUListu();
	}

	#endregion

	#region Pucanje

	void PocniPucanje()
	{
		InGameManager m = M;
		GemTypeEnum tip = tipLoptice.GemType;
		// Pieces that survive the pop: the two bombs of bomb+bomb (they go off again once the
		// board is still), frozen pieces (only thawed) and dead cells.
		if (dontDestroyThisTurn || tipLoptice.IsDead() || tip == GemTypeEnum.Frozen || tip == GemTypeEnum.FrozenKillerBomb)
		{
			if (tip == GemTypeEnum.Frozen)
				UnFreeze();
			else if (tip == GemTypeEnum.FrozenKillerBomb)
				UnFreezeBomb();
			else if (dontDestroyThisTurn && tip == GemTypeEnum.Bomb)
			{
				eksplodirajPonovo = true;
				bombCounter = 0;
			}
			Zastita();
			krecemSe = false;
			lanacUspesan = false;
			IzadjiIzListe();
			return;
		}

		eksplodirajPonovo = false;
		vecProverena = true;
		StopAnimTip();
		if (selektovana == this)
			selektovana = null;
		krajPucanja = Time.time + 0.15f + 0.02f * Mathf.Clamp(redniBrojUlancu, 0, 20);

		Vector2 p = polozajUmatrici;
		if (m.glavnaMatrica != null && UTabli(p) && m.glavnaMatrica[(int)p.x, (int)p.y] == this)
		{
			// The piece's own blast. It runs before markedForDestroy is set, so the manager's
			// sweeps still see soundPusten on this cell.
			if (tip == GemTypeEnum.SpecialHorizontal)
				m.DestroyHorizontal(p, 1, false);
			else if (tip == GemTypeEnum.SpecialVertical)
				m.DestroyVertical(p, 1, false);
			else if (tip == GemTypeEnum.Bomb)
				BombaEksplodira(p);
			else if (tip == GemTypeEnum.SpecialSuper && !superRegularDestroy)
				OcistiBoju();
			// Only coloured pieces notify; obstacles popped by a neighbour do not pass it on.
			if (!dontNotifyNeighbours && tipLoptice.GemColor != GemColorEnum.Black && tip != GemTypeEnum.Jumper)
				m.NotifyNeighbours(p);
		}
		markedForDestroy = true;

		if (JeNivo(m, GameTypes.JellyTurns, GameTypes.JellyTime) && m.jellyMatrica != null)
			m.BreakJelly(p);
		if (tip == GemTypeEnum.KillerBomb)
			m.bombOnScreen--;
		if (tip == GemTypeEnum.Rocket)
			m.rocketOnScreen--;
		if (tip == GemTypeEnum.Contagious)
			Zvuk(m.soundDestroyInfected);

		ParticleSystem bljesak = ubijaCrna ? m.bljesakCrnaUbija : (tipLoptice.IsSpecial() || tipLoptice.IsSpecialMinor() ? m.bljesakSpecijalna : m.bljesak);
		if (bljesak != null)
		{
			bljesak.transform.position = new Vector3(p.x, p.y, -1f);
			bljesak.Emit(5);
		}
		m.proveriRupe = true;
	}

	void Pucaj()
	{
		float ostalo = krajPucanja - Time.time;
		if (ostalo > 0f)
		{
			transform.localScale = Vector3.one * Mathf.Clamp(ostalo / 0.15f, 0.1f, 1f);
			return;
		}
		krajPucanja = 0f;
		IzadjiIzListe();
		InGameManager m = M;
		if (m.glavnaMatrica != null && UTabli(polozajUmatrici) && m.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y] == this)
			m.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y] = null;
		// CollectStuff may destroy the piece itself, so it comes last.
		if (m.collectCandy != null && JeNivo(m, GameTypes.CollectTurns, GameTypes.CollectTime, GameTypes.RocketTurns, GameTypes.RocketTime, GameTypes.BalanceTurns, GameTypes.BalanceTime))
			m.CollectStuff(this);
		Destroy(gameObject);
	}

	// The pop protocol of the manager, applied to another piece.
	void Razbij(int redniBroj)
	{
		krecemSe = true;
		lanacUspesan = true;
		vecProverena = true;
		redniBrojUlancu = redniBroj;
		UdjiUListu();
	}

	// A piece that a blast of this one may still take: on the board, at rest and not yet in this pass.
	bool Slobodan(GemScript g)
	{
		return g != null && g != this && !g.markedForDestroy && !g.vecProverena && !g.krecemSe && !g.dontDestroyThisTurn && g.tipLoptice != null;
	}

	// A bomb clears the 3x3 square around it, by the rules of the bomb+bomb blast.
	void BombaEksplodira(Vector2 p)
	{
		InGameManager m = M;
		for (int i = (int)p.x - 1; i <= (int)p.x + 1; i++)
		{
			for (int j = (int)p.y - 1; j <= (int)p.y + 1; j++)
			{
				if (i < 0 || j < 0 || i >= m.brojKolona || j >= m.brojVrsta)
					continue;
				GemScript g = m.glavnaMatrica[i, j];
				if (!Slobodan(g))
					continue;
				if (g.tipLoptice.GemType == GemTypeEnum.DropDown || g.tipLoptice.IsDead())
					continue;
				if (g.tipLoptice.IsStone())
					g.BreakStone();
				else if (g.tipLoptice.GemType == GemTypeEnum.Frozen)
					g.UnFreeze();
				else if (g.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb)
					g.UnFreezeBomb();
				else
					g.Razbij(1);
			}
		}
		if (!soundPusten)
			Zvuk(m.soundDestroyBomb);
		if (m.bljesakBomba != null)
		{
			m.bljesakBomba.transform.position = new Vector3(p.x, p.y, -1f);
			m.bljesakBomba.Emit(10);
		}
	}

	// A colour bomb that pops by itself clears every piece of its colour.
	void OcistiBoju()
	{
		InGameManager m = M;
		GemColorEnum boja = tipLoptice.GemColor;
		if ((int)boja >= m.brojRazlBoja)
			boja = Gem.RandomEnum<GemColorEnum>(0, m.brojRazlBoja);
		int redniBroj = 0;
		for (int i = 0; i < m.brojKolona; i++)
		{
			for (int j = 0; j < m.brojVrsta; j++)
			{
				GemScript g = m.glavnaMatrica[i, j];
				if (!Slobodan(g))
					continue;
				if (g.tipLoptice.GemColor != boja || g.tipLoptice.GemType == GemTypeEnum.Jumper)
					continue;
				g.ubijaCrna = true;
				g.Razbij(redniBroj++);
			}
		}
		if (!soundPusten)
			Zvuk(m.soundDestroySuper);
	}

	#endregion

	#region Mirovanje

	// A piece at rest: clears its flags once the pass that set them is over and runs what waits
	// for a still board.
	void Miruj()
	{
		InGameManager m = M;
		List<GemScript> lista = Lista;
		if (lista.Contains(this))
			IzadjiIzListe();

		if ((vecProverena || dontDestroyThisTurn) && (krug != krugZastite || (lista.Count == 0 && Time.time > vremeZastite)))
		{
			vecProverena = false;
			dontDestroyThisTurn = false;
		}
		if (lista.Count != 0)
			return;
		lanacUspesan = false;
		if (imobializeStune)
		{
			imobializeStune = false;
			jumperStun = true;
		}

		bool smireno = !m.proveriRupe && !m.proveriLance && InGameManager.potezDozvoljen && !InGameManager.endOfGame
			&& !m.restarting && !m.shuffling && m.jumping == 0 && m.glavnaMatrica != null && UTabli(polozajUmatrici);
		if (!smireno)
			return;
		if (eksplodirajPonovo)
		{
			dontDestroyThisTurn = false;
			Razbij(0);
			m.proveriRupe = true;
		}
		else if (bombaIstekla && tipLoptice.GemType == GemTypeEnum.KillerBomb)
			BombaIstekla();
	}

	// The countdown bomb went off: the level fails.
	void BombaIstekla()
	{
		InGameManager m = M;
		bombaIstekla = false;
		markedForDestroy = true;
		m.bombOnScreen--;
		Animacija(GameObject.Find("KaBOOM"), "Kaboom");
		if (m.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y] == this)
			m.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y] = null;
		Destroy(gameObject);
		m.AnimiranjeKrajaFail();
	}

	// Countdown bombs count the player's accepted swaps.
	void NaPotez(object sender, EventArgs e)
	{
		if (markedForDestroy || tipLoptice == null || tipLoptice.GemType != GemTypeEnum.KillerBomb || bombCounter <= 0)
			return;
		bombCounter--;
		if (bombCounter == 0)
			bombaIstekla = true;
		OsveziIzgled();
	}

	// End of a settled turn: chameleons change colour, rockets rise, jumpers jump.
	void NaKrajPoteza(object sender, EventArgs e)
	{
		InGameManager m = M;
		if (markedForDestroy || krecemSe || letim || tipLoptice == null || !UTabli(polozajUmatrici))
			return;
		int x = (int)polozajUmatrici.x;
		int y = (int)polozajUmatrici.y;
		if (tipLoptice.GemType == GemTypeEnum.Chameleon)
		{
			if (m.brojRazlBoja < 2)
				return;
			int nova;
			do
				nova = UnityEngine.Random.Range(0, m.brojRazlBoja);
			while (nova == (int)tipLoptice.GemColor);
			tipLoptice.GemColor = (GemColorEnum)nova;
			OsveziIzgled();
			m.proveriLance = true;
		}
		else if (tipLoptice.GemType == GemTypeEnum.Rocket)
		{
			if (y >= m.brojVrsta - 1)
			{
				// The rocket got away: the level fails.
				markedForDestroy = true;
				m.rocketOnScreen--;
				m.endRocketGame = true;
				Animacija(GameObject.Find("FijUUUU"), "Kaboom");
				m.glavnaMatrica[x, y] = null;
				Destroy(gameObject);
				m.AnimiranjeKrajaFail();
				return;
			}
			GemScript gore = m.glavnaMatrica[x, y + 1];
			if (gore != null && !gore.markedForDestroy && !gore.krecemSe && !gore.letim && gore.tipLoptice != null && gore.tipLoptice.Movable()
				&& gore.tipLoptice.GemType != GemTypeEnum.Rocket && gore.tipLoptice.GemType != GemTypeEnum.Jumper)
			{
				ZameniMesta(gore);
				m.proveriLance = true;
			}
		}
		else if (tipLoptice.GemType == GemTypeEnum.Jumper && !jumperStun)
		{
			int pocetak = UnityEngine.Random.Range(0, 4);
			for (int k = 0; k < 4; k++)
			{
				int s = (pocetak + k) % 4;
				int nx = x + (s == 0 ? 1 : s == 1 ? -1 : 0);
				int ny = y + (s == 2 ? 1 : s == 3 ? -1 : 0);
				if (nx < 0 || ny < 0 || nx >= m.brojKolona || ny >= m.brojVrsta)
					continue;
				GemScript g = m.glavnaMatrica[nx, ny];
				if (g != null && !g.markedForDestroy && !g.krecemSe && !g.letim && g.tipLoptice != null && g.tipLoptice.GemType == GemTypeEnum.Normal)
				{
					skacem = true;
					m.jumping++;
					ZameniMesta(g);
					return;
				}
			}
		}
	}

	void PratiKrajPoteza()
	{
		if (!pratiKrajPoteza)
		{
			pratiKrajPoteza = true;
			InGameManager.EndOfMoveRocket += NaKrajPoteza;
		}
	}

	#endregion

	#region Izgled i tip

	public void OfarbajSe(int boja, int tip)
	{
		// Jelly comes as colour 7 with type 12 + layers; two or more layers are one Jelly2.
		if (boja == (int)GemColorEnum.White && tip > (int)GemTypeEnum.Jelly)
			tip = (int)GemTypeEnum.Jelly2;
		Ofarbaj(boja, (GemTypeEnum)tip);
	}

	// A cell character of the level file: 0 plain, H V B S striped, bomb and colour bomb, K 2 3
	// stone of one to three layers, F frozen, M dead, D dead but passable, A bring-down piece,
	// I contagious, Z magic breaker, R rocket, X countdown bomb, L frozen countdown bomb,
	// J jumper, C chameleon. Any other character is a plain gem.
	public void OfarbajSe(int boja, string tip)
	{
		GemTypeEnum t;
		switch (tip)
		{
			case "H": t = GemTypeEnum.SpecialHorizontal; break;
			case "V": t = GemTypeEnum.SpecialVertical; break;
			case "B": t = GemTypeEnum.Bomb; break;
			case "S": t = GemTypeEnum.SpecialSuper; break;
			case "K": t = GemTypeEnum.Stone; break;
			case "2": t = GemTypeEnum.Stone2; break;
			case "3": t = GemTypeEnum.Stone3; break;
			case "F": t = GemTypeEnum.Frozen; break;
			case "M": t = GemTypeEnum.Dead; break;
			case "D": t = GemTypeEnum.DeadMoveThrough; break;
			case "A": t = GemTypeEnum.DropDown; break;
			case "I": t = GemTypeEnum.Contagious; break;
			case "Z": t = GemTypeEnum.MagicBreaker; break;
			case "R": t = GemTypeEnum.Rocket; break;
			case "X": t = GemTypeEnum.KillerBomb; break;
			case "L": t = GemTypeEnum.FrozenKillerBomb; break;
			case "J": t = GemTypeEnum.Jumper; break;
			case "C": t = GemTypeEnum.Chameleon; break;
			default: t = GemTypeEnum.Normal; break;
		}
		Ofarbaj(boja, t);
	}

	void Ofarbaj(int boja, GemTypeEnum tip)
	{
		tipLoptice = new Gem((GemColorEnum)boja, tip);
		// Obstacles never line up, so they take a colour that matches nothing.
		if (tipLoptice.IsStone() || tipLoptice.IsDead() || tip == GemTypeEnum.DropDown || tip == GemTypeEnum.Contagious || tip == GemTypeEnum.MagicBreaker)
			tipLoptice.GemColor = GemColorEnum.Black;
		pointValue = 20;
		bombCounter = tip == GemTypeEnum.Bomb ? 1 : 0;

		InGameManager m = M;
		if (tip == GemTypeEnum.DropDown)
			m.bringDownOnScreen++;
		if (tip == GemTypeEnum.Rocket)
			m.rocketOnScreen++;
		if (tip == GemTypeEnum.Jumper)
			m.SendMessage("JumperTutorial");
		if (tip == GemTypeEnum.Chameleon || tip == GemTypeEnum.Rocket || tip == GemTypeEnum.Jumper)
			PratiKrajPoteza();
		OsveziIzgled();
	}

	void OsveziIzgled()
	{
		InGameManager m = M;
		if (sprtRenderer == null || tipLoptice == null)
			return;
		Oznaci(m);
		if (tipLoptice.GemType == GemTypeEnum.Jelly)
			sprtRenderer.sprite = m.jelly;
		else if (tipLoptice.GemType == GemTypeEnum.Jelly2)
			sprtRenderer.sprite = m.jelly2;
		else if (tipLoptice.GemType == GemTypeEnum.SpecialSuper && superSprite != null)
			sprtRenderer.sprite = superSprite;
		else if (tipLoptice.IsStone())
			sprtRenderer.sprite = stoneSprites[tipLoptice.GemType - GemTypeEnum.Stone];
		else if (tipLoptice.IsDead())
			sprtRenderer.sprite = deadSprite;
		else if (tipLoptice.GemType == GemTypeEnum.Contagious)
			sprtRenderer.sprite = contagiousSprite;
		else
		{
			GemTypeEnum t = tipLoptice.GemType;
			Sprite[] niz = t == GemTypeEnum.SpecialHorizontal ? horizontalneSprites : t == GemTypeEnum.SpecialVertical ? vertikalneSprites : t == GemTypeEnum.Bomb ? bombeSprites
				: t == GemTypeEnum.Frozen || t == GemTypeEnum.FrozenKillerBomb ? frozenSprites : m.Sprites;
			if (niz != null && tipLoptice.GemColor < GemColorEnum.Black && (int)tipLoptice.GemColor < niz.Length)
				sprtRenderer.sprite = niz[(int)tipLoptice.GemColor];
		}
	}

	// The mark that shows a rocket, a countdown bomb and its counter, a chameleon, an alien or a jumper, on the sprite.
	void Oznaci(InGameManager m)
	{
		GemTypeEnum tip = tipLoptice.GemType;
		bool bomba = tip == GemTypeEnum.KillerBomb || tip == GemTypeEnum.FrozenKillerBomb;
		GameObject prefab = tip == GemTypeEnum.Rocket ? m.rocketPrefab : bomba ? m.killerBomb : tip == GemTypeEnum.Chameleon ? m.chameleonMarkPrefab
			: tip == GemTypeEnum.DropDown ? m.dropDownAlien : tip == GemTypeEnum.Jumper ? m.jumperPrefab : null;
		if (oznaka != null && (prefab == null || oznaka.name != prefab.name + "(Clone)"))
		{
			Destroy(oznaka);
			oznaka = null;
		}
		if (oznaka == null && prefab != null)
		{
			oznaka = Instantiate(prefab, transform.position, Quaternion.identity) as GameObject;
			oznaka.transform.parent = sprtRenderer.transform;
		}
		if (oznaka != null && bomba)
			oznaka.GetComponent<TextMesh>().text = bombCounter.ToString();
	}

	// A piece turned special inside a chain is kept out of the rest of that pass.
	void Pretvori(GemTypeEnum tip, AudioSource zvuk)
	{
		if (lanacUspesan)
		{
			krecemSe = false;
			lanacUspesan = false;
		}
		vecProverena = true;
		dontDestroyThisTurn = true;
		Zastita();
		tipLoptice.GemType = tip;
		OsveziIzgled();
		Zvuk(zvuk);
	}

	public void switchToSpecial()
	{
		Pretvori(GemTypeEnum.SpecialSuper, M.soundMakeSuper);
	}

	// The "make special" booster.
	public void switchToSpecial2()
	{
		tipLoptice.GemType = GemTypeEnum.SpecialSuper;
		OsveziIzgled();
		Zvuk(M.soundMakeSuper);
	}

	public void switchToBomb()
	{
		Pretvori(GemTypeEnum.Bomb, M.soundMakeBomb);
		bombCounter = 1;
	}

	public void switchToSpecialHorizontal()
	{
		Pretvori(GemTypeEnum.SpecialHorizontal, M.soundMakeStriped);
	}

	public void switchToSpecialVertical()
	{
		Pretvori(GemTypeEnum.SpecialVertical, M.soundMakeStriped);
	}

	// Colour bomb + striped: the piece is striped and the manager pops it at once.
	public void switchToSpecialHorizontal(int a)
	{
		tipLoptice.GemType = GemTypeEnum.SpecialHorizontal;
		OsveziIzgled();
	}

	public void switchToSpecialVertical(int a)
	{
		tipLoptice.GemType = GemTypeEnum.SpecialVertical;
		OsveziIzgled();
	}

	public void switchToContagiuos()
	{
		tipLoptice.GemType = GemTypeEnum.Contagious;
		tipLoptice.GemColor = GemColorEnum.Black;
		OsveziIzgled();
		Zvuk(M.soundMakeInfected);
	}

	public void SwitchToRocket()
	{
		tipLoptice.GemType = GemTypeEnum.Rocket;
		M.rocketOnScreen++;
		PratiKrajPoteza();
		OsveziIzgled();
	}

	// Countdown bomb with a counter of a moves (bomb grid, drops, dig rows).
	public void ActivateBomb(int a)
	{
		if (tipLoptice.GemType != GemTypeEnum.KillerBomb && tipLoptice.GemType != GemTypeEnum.FrozenKillerBomb && tipLoptice.GemColor < GemColorEnum.Black)
			tipLoptice.GemType = GemTypeEnum.KillerBomb;
		bombCounter = a;
		if (!bombaOdbrojava)
		{
			bombaOdbrojava = true;
			M.bombOnScreen++;
			InGameManager.EndOfMove += NaPotez;
		}
		OsveziIzgled();
	}

	public void ActivateBombNov(int a)
	{
		ActivateBomb(a);
	}

	public void ActivateChameleon()
	{
		tipLoptice.GemType = GemTypeEnum.Chameleon;
		PratiKrajPoteza();
		OsveziIzgled();
	}

	// Peels one layer; the last one pops the stone.
	public void BreakStone()
	{
		InGameManager m = M;
		vecProverena = true;
		Zastita();
		if (m.pozicijeZaKamenPartikle != null)
		{
			m.pozicijeZaKamenPartikle.Add(transform.position);
			m.AnimatorControlerZaKamen();
		}
		Zvuk(m.soundDestroyStone);
		if (tipLoptice.GemType == GemTypeEnum.Stone3)
			tipLoptice.GemType = GemTypeEnum.Stone2;
		else if (tipLoptice.GemType == GemTypeEnum.Stone2)
			tipLoptice.GemType = GemTypeEnum.Stone;
		else
		{
			Razbij(0);
			m.proveriRupe = true;
		}
		OsveziIzgled();
	}

	public void UnFreeze()
	{
		tipLoptice.GemType = GemTypeEnum.Normal;
		Odmrzni();
	}

	public void UnFreezeBomb()
	{
		tipLoptice.GemType = GemTypeEnum.KillerBomb;
		Odmrzni();
	}

	void Odmrzni()
	{
		vecProverena = true;
		Zastita();
		OsveziIzgled();
		Zvuk(M.soundDestroyFrozen);
	}

	public void SelektujSe(bool a)
	{
		if (!markedForDestroy)
			transform.localScale = a ? Vector3.one * 1.15f : Vector3.one;
	}

	// Hint of a possible move.
	public void AnimateTip()
	{
		Animation an = Animacija();
		if (an != null)
			an.Play("Tip");
	}

	public void StopAnimTip()
	{
		Animation an = Animacija();
		if (an != null)
			an.Stop();
	}

	#endregion

	#region Dodir

	void MouseDownClick()
	{
		if (!MozeIzbor())
			return;
		InGameManager m = M;
		bool ima = ImaSelekcije();
		if (ima && selektovana == this)
		{
			prevlacenje = true;
			return;
		}
		if (ima)
		{
			PosleIzbora(m.selektujemLopticu(polozajUmatrici, false));
			return;
		}
		if (selektovana != null)
			selektovana.SelektujSe(false);
		selektovana = null;
		PosleIzbora(m.selektujemLopticu(polozajUmatrici, true));
	}

	// Swipe: the finger went on from the selected piece to this neighbour.
	void MouseEnterClick()
	{
		if (!prevlacenje || !ImaSelekcije() || selektovana == this)
			return;
		if (Vector2.Distance(selektovana.polozajUmatrici, polozajUmatrici) != 1f || !MozeIzbor())
			return;
		prevlacenje = false;
		PosleIzbora(M.selektujemLopticu(polozajUmatrici, false));
	}

	void MouseUpClick()
	{
		prevlacenje = false;
	}

	// true: this piece is now the selection; false: a swap was made or refused, nothing is
	// selected.
	void PosleIzbora(bool izabrana)
	{
		if (selektovana != null && selektovana != this)
			selektovana.SelektujSe(false);
		if (izabrana)
		{
			selektovana = this;
			selektovanaPozicija = polozajUmatrici;
			SelektujSe(true);
			prevlacenje = true;
		}
		else
		{
			selektovana = null;
			prevlacenje = false;
		}
	}

	bool MozeIzbor()
	{
		InGameManager m = M;
		return InGameManager.potezDozvoljen && !InGameManager.paused && !InGameManager.endOfGame && !m.restarting && !m.shuffling
			&& tipLoptice != null && !krecemSe && !markedForDestroy && !letim && m.glavnaMatrica != null && UTabli(polozajUmatrici)
			&& m.glavnaMatrica[(int)polozajUmatrici.x, (int)polozajUmatrici.y] == this;
	}

	static bool ImaSelekcije()
	{
		return selektovana != null && !selektovana.markedForDestroy && !selektovana.krecemSe && !selektovana.letim
			&& selektovana.polozajUmatrici == selektovanaPozicija;
	}

	#endregion

	#region Pomocno

	void UdjiUListu()
	{
		if (Lista != null && !Lista.Contains(this))
			Lista.Add(this);
	}

	void IzadjiIzListe()
	{
		List<GemScript> lista = Lista;
		if (lista == null)
			return;
		bool bio = false;
		while (lista.Remove(this))
			bio = true;
		if (bio && lista.Count == 0)
			krug++;
	}

	// Marks the flags set now as belonging to the current pass.
	void Zastita()
	{
		krugZastite = krug;
		vremeZastite = Time.time;
	}

	bool UTabli(Vector2 p)
	{
		InGameManager m = M;
		return p.x >= 0f && p.y >= 0f && p.x < m.brojKolona && p.y < m.brojVrsta;
	}

	bool JeZele()
	{
		return tipLoptice != null && (tipLoptice.GemType == GemTypeEnum.Jelly || tipLoptice.GemType == GemTypeEnum.Jelly2);
	}

	static bool JeNivo(InGameManager m, params GameTypes[] tipovi)
	{
		if (m.tipNivoa == null)
			return false;
		foreach (GameTypes t in tipovi)
			if (m.LevelTypeContains(t))
				return true;
		return false;
	}

	Animation Animacija()
	{
		return transform.childCount > 0 ? transform.GetChild(0).GetComponent<Animation>() : GetComponent<Animation>();
	}

	static void Animacija(GameObject objekat, string klip)
	{
		if (objekat != null && objekat.GetComponent<Animation>() != null)
			objekat.GetComponent<Animation>().Play(klip);
	}

	static void Zvuk(AudioSource zvuk)
	{
		if (SoundManager.soundOn && zvuk != null)
			zvuk.PlayOneShot(zvuk.clip);
	}

	#endregion
}
