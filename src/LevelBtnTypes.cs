/// <summary>
/// The main menu's three slot buttons. LevelButtonMainMenu compares the value with the number of
/// the current GameScenes value, so they are numbered like BeachLevel, VacationHouse and UnderWater.
/// </summary>
public enum LevelBtnTypes
{
	level1Btn = 0,
	level2Btn = 1,
	level3Btn = 2
}
