public class StatisticsManager
{
    private static Highscore lastKnownServersScore;

    //we use this when we those the coins, in case we didn't get responce from server we need to add them back
    private static int sentWinAmount;

    private static int playerWonAmount = 0;

    public StatisticsManager()
    {
    }

    public static void addBetAmount(int value)
    {
    }

    public static void addWonAmount(int value)
    {
        playerWonAmount += value;
        EventManager.TriggerEvent(EventsInGame.UpdatePlayerScore);
    }

    /// <summary>
    /// Marks the returned amount as sent; GetLocalWinAmount reads it without marking.
    /// </summary>
    public static int GetWinAmount()
    {
        sentWinAmount = playerWonAmount;

        return playerWonAmount;
    }

    public static int GetLocalWinAmount()
    {
        return playerWonAmount;
    }

    //after we got responce from server we need to ballance the current WinAmount with the lost from the server and already sent score
    public static void ballanceWinAmount()
    {
        // Removes only what was sent, so wins added since remain. For example, with 500 sent and
        // 200 won meanwhile, 700 − 500 leaves 200.
        playerWonAmount -= sentWinAmount;
        sentWinAmount = 0;
    }
}
