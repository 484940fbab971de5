/// <summary>
/// State of one reel, kept in ReelData.reelState; the game names none of its values yet.
/// </summary>
public enum ReelState
{
}
