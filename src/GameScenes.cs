/// <summary>
/// The scenes SceneManagerScript can open. The three slots come first, numbered 0 to 2, because
/// their number indexes the per-scene level arrays and matches LevelBtnTypes.
/// </summary>
public enum GameScenes
{
	BeachLevel = 0,
	VacationHouse = 1,
	UnderWater = 2,
	BonusGame,
	DoubleGame,
	// The beach slot's other name: MessageBubbleControllerGS uses it for the scene whose level cap
	// unlocks Vacation House.
	TropicalFruitFrenzy = BeachLevel
}
