/// <summary>
/// Tracks session credit in static fields shared by every instance: constructing sets the baseline,
/// and the session win is current total credit minus that baseline.
/// </summary>
public class GameStatistics
{

    static int startCredit;
    static int usedCredit;
    static int wonCredit;


    public GameStatistics(int pStartCredit)
    {
        startCredit = pStartCredit;
    }


    public static int getSesionWonAmount()
    {
        return GameDataManager.GetTotalCredit() - startCredit;
    }


    public static void CreditUsed(int amount)
    {
        usedCredit += amount;
    }

    public static void CreditWon(int amount)
    {
        wonCredit += amount;
    }
}
