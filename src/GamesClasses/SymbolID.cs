namespace GamesClasses
{
	/// <summary>
	/// The twelve reel symbols, numbered 1 to 12 so that FruitsGenerator's Random.Range(1, 13)
	/// draws any of them; the number is also the row of the paytable (PytablePanel and
	/// ReelsPayout), whose row 0 belongs to no symbol.
	/// </summary>
	public enum SymbolID
	{
		REEL_9 = 1,
		REEL_10 = 2,
		REEL_J = 3,
		REEL_Q = 4,
		REEL_K = 5,
		REEL_A = 6,
		REEL_WILD = 7,
		REEL_BONUS1 = 8,
		REEL_FREESPIN = 9,
		REEL_JACKPOT = 10,
		REEL_SPECIAL_I = 11,
		REEL_SPECIAL_II = 12
	}
}
