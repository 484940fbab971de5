/// <summary>
/// The five symbol zoom effects of SimbolsInterpolarEffects, named after its sections; the value
/// indexes its five-entry arrays, so it must stay within 0..4.
/// </summary>
public enum InterpEffectId
{
	WIN_ZOOM_WIN_SYMBOLS = 0,
	FINAL_BONUS_WILD = 1,
	FREE_SPIN_DOUBLE = 2,
	BONUS_SHELL_POP_UP = 3,
	FINAL_BONUS_DOUBLE = 4
}
