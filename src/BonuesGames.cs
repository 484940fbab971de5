/// <summary>
/// The mini game a spin enters (ReelsPayout.EnterMiniGameID); noGame is 0, as BigWinController
/// compares the id with 0.
/// </summary>
public enum BonuesGames
{
	noGame = 0,
	// The treasure hunt (GameScenes.BonusGame), entered by a line paying with bonus symbols.
	bonusGame
}
