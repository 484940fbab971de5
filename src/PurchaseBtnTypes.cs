/// <summary>
/// The five in-app purchase buttons; the value indexes Purchaser's five product arrays, so the
/// order is theirs: coins, bombs, hearts, Vacation House unlock, Under Water unlock.
/// </summary>
public enum PurchaseBtnTypes
{
	purchaseCrdBtn = 0,
	purchase2Btn = 1,
	purchase3Btn = 2,
	purchase4Btn = 3,
	purchase5Btn = 4
}
