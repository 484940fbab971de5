/*
 * A Unity component for one reel, holding an inspector-set reel index, a column object, a default
 * 39-entry symbol strip and related data. ReadSymbolID loads a text file of '*'-separated reels,
 * each a comma-separated list, and picks the entries for reelID.
 */
using System.IO;
using System.Linq;
using UnityEngine;

public class IG_Reel : MonoBehaviour {
    /// <summary>
    /// The default -1 is not a valid index; ReadSymbolID indexes reelsT[reelID], which throws
    /// unless reelID is set to 0 or more first.
    /// </summary>
    public int reelID = -1;
    public GameObject symbolsColumn;
    public GamesClasses.SymbolID[] symbolID = {
            GamesClasses.SymbolID.REEL_K,GamesClasses.SymbolID.REEL_9,GamesClasses.SymbolID.REEL_SPECIAL_II,GamesClasses.SymbolID.REEL_A,GamesClasses.SymbolID.REEL_10,GamesClasses.SymbolID.REEL_BONUS1,
					GamesClasses.SymbolID.REEL_J, GamesClasses.SymbolID.REEL_9, GamesClasses.SymbolID.REEL_A, GamesClasses.SymbolID.REEL_Q, GamesClasses.SymbolID.REEL_SPECIAL_I, GamesClasses.SymbolID.REEL_10, GamesClasses.SymbolID.REEL_K,
					GamesClasses.SymbolID.REEL_9, GamesClasses.SymbolID.REEL_SPECIAL_I, GamesClasses.SymbolID.REEL_Q, GamesClasses.SymbolID.REEL_J, GamesClasses.SymbolID.REEL_K, GamesClasses.SymbolID.REEL_WILD, GamesClasses.SymbolID.REEL_BONUS1,
					GamesClasses.SymbolID.REEL_10, GamesClasses.SymbolID.REEL_9, GamesClasses.SymbolID.REEL_SPECIAL_II, GamesClasses.SymbolID.REEL_SPECIAL_I, GamesClasses.SymbolID.REEL_J, GamesClasses.SymbolID.REEL_K, GamesClasses.SymbolID.REEL_FREESPIN,
					GamesClasses.SymbolID.REEL_Q, GamesClasses.SymbolID.REEL_10, GamesClasses.SymbolID.REEL_A, GamesClasses.SymbolID.REEL_JACKPOT, GamesClasses.SymbolID.REEL_Q, GamesClasses.SymbolID.REEL_FREESPIN, GamesClasses.SymbolID.REEL_9,
					GamesClasses.SymbolID.REEL_BONUS1, GamesClasses.SymbolID.REEL_10, GamesClasses.SymbolID.REEL_9, GamesClasses.SymbolID.REEL_J, GamesClasses.SymbolID.REEL_BONUS1
    };
    public ReelData reelData;
    public GameObject[] gameSymbolsObj;

	// Use this for initialization
	void Start () {
	}

    private void ReadSymbolID() {
        // The path is relative to the process working directory, so it resolves only when run from
        // the project root, as in the Unity editor.
        var text = File.ReadAllText("Assets/Resource/mF_reels.txt");
        if (text != null)
        {
            Debug.Log(text);
        }
        // For example, "K, 9 * A, Q" splits into "K, 9 " and " A, Q"; after trimming, reelID 1
        // yields the entries A and Q.
        var reelsSplited = text.Split('*');
        var reelsT = reelsSplited.Select(s => s.Trim()).ToArray();
        var reel = reelsT[reelID].Split(',').Select(s => s.Trim()).ToArray();
    }
}
