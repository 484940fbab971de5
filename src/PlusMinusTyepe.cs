/// <summary>
/// Whether a PlusMinusButton raises or lowers the bet.
/// </summary>
public enum PlusMinusTyepe
{
	betPlus,
	betMinus
}
