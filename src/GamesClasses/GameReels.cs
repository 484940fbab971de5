/*
 * Defines a fixed table of five reel strips, stored as a jagged array of SymbolID values indexed
 * first by reel and then by stop position, and every strip holds 78 entries. The entries are
 * SymbolID enum values only, so the strips carry symbol identities with no weights or payouts
 * attached. The table is built once by the static field initializer when the type is first used,
 * and nothing in this class reads or changes it afterwards. The same strip layout appears as a
 * per-object default in IG_Reel, whose 39-entry symbolID array matches the first 38 entries of
 * strip 0 here.
 */
using UnityEngine;
using UnityEngine.UI;
using GamesClasses;
 
namespace GamesClasses
{
	/// <summary>
	/// Serves only as a holder for reelsSymbols, which is reached as
	/// GameReels.reelsSymbols[reel][stop] without needing an instance. Because the field is public,
	/// static and an array of arrays, any code can replace a whole strip or overwrite single stops,
	/// and that change is seen by every reader for the rest of the run. A reel index outside 0 to 4
	/// or a stop index outside 0 to 77 throws IndexOutOfRangeException, so a stop count must be
	/// wrapped into range before indexing; for example stop 80 wraps to 80 % 78 = 2, which is
	/// SPECIAL_II on strip 0.
	/// </summary>
	public class GameReels
	{
		/// <summary>
		/// Has an empty body and sets nothing, since all data here is static; constructing a
		/// GameReels neither builds, copies nor resets the table, so any number of instances all
		/// see the same strips.
		/// </summary>
		public GameReels()
		{
		}
		/// <summary>
		/// Strips 0, 2, 3 and 4 are each a 39-symbol sequence written twice, so entry i equals
		/// entry i + 39 for i from 0 to 38; strip 0, for instance, opens K, 9, SPECIAL_II and
		/// entries 39 to 41 repeat K, 9, SPECIAL_II. Strip 1 is laid out differently: entries 0 to
		/// 37 reappear at 39 to 76, with BONUS1 at 38 and WILD at 77. The symbol mix varies by
		/// strip, and strip 4 contains no JACKPOT at all while strip 1 holds six. Editing one half
		/// of a strip without the other breaks this pairing.
		/// </summary>
		public static SymbolID[][] reelsSymbols = {
				new SymbolID[] { SymbolID.REEL_K, SymbolID.REEL_9, SymbolID.REEL_SPECIAL_II, SymbolID.REEL_A, SymbolID.REEL_10, SymbolID.REEL_BONUS1,
						SymbolID.REEL_J, SymbolID.REEL_9, SymbolID.REEL_A, SymbolID.REEL_Q, SymbolID.REEL_SPECIAL_I, SymbolID.REEL_10, SymbolID.REEL_K,
						SymbolID.REEL_9, SymbolID.REEL_SPECIAL_I, SymbolID.REEL_Q, SymbolID.REEL_J, SymbolID.REEL_K, SymbolID.REEL_WILD, SymbolID.REEL_BONUS1,
						SymbolID.REEL_10, SymbolID.REEL_9, SymbolID.REEL_SPECIAL_II, SymbolID.REEL_SPECIAL_I, SymbolID.REEL_J, SymbolID.REEL_K, SymbolID.REEL_FREESPIN,
						SymbolID.REEL_Q, SymbolID.REEL_10, SymbolID.REEL_A, SymbolID.REEL_JACKPOT, SymbolID.REEL_Q, SymbolID.REEL_FREESPIN, SymbolID.REEL_9,
						SymbolID.REEL_BONUS1, SymbolID.REEL_10, SymbolID.REEL_9, SymbolID.REEL_J, SymbolID.REEL_J,
						SymbolID.REEL_K, SymbolID.REEL_9, SymbolID.REEL_SPECIAL_II, SymbolID.REEL_A, SymbolID.REEL_10, SymbolID.REEL_BONUS1,
						SymbolID.REEL_J, SymbolID.REEL_9, SymbolID.REEL_A, SymbolID.REEL_Q, SymbolID.REEL_SPECIAL_I, SymbolID.REEL_10, SymbolID.REEL_K,
						SymbolID.REEL_9, SymbolID.REEL_SPECIAL_I, SymbolID.REEL_Q, SymbolID.REEL_J, SymbolID.REEL_K, SymbolID.REEL_WILD, SymbolID.REEL_BONUS1,
						SymbolID.REEL_10, SymbolID.REEL_9, SymbolID.REEL_SPECIAL_II, SymbolID.REEL_SPECIAL_I, SymbolID.REEL_J, SymbolID.REEL_K, SymbolID.REEL_FREESPIN,
						SymbolID.REEL_Q, SymbolID.REEL_10, SymbolID.REEL_A, SymbolID.REEL_JACKPOT, SymbolID.REEL_Q, SymbolID.REEL_FREESPIN, SymbolID.REEL_9,
						SymbolID.REEL_BONUS1, SymbolID.REEL_10, SymbolID.REEL_9, SymbolID.REEL_J, SymbolID.REEL_J

				},
				new SymbolID[] { SymbolID.REEL_9, SymbolID.REEL_JACKPOT, SymbolID.REEL_A, SymbolID.REEL_BONUS1, SymbolID.REEL_J, SymbolID.REEL_9, SymbolID.REEL_SPECIAL_II,
						SymbolID.REEL_Q,  SymbolID.REEL_10,  SymbolID.REEL_JACKPOT, SymbolID.REEL_A,  SymbolID.REEL_9,  SymbolID.REEL_SPECIAL_II,  SymbolID.REEL_WILD,  SymbolID.REEL_Q,  SymbolID.REEL_BONUS1,
						SymbolID.REEL_J, SymbolID.REEL_10,  SymbolID.REEL_A, SymbolID.REEL_FREESPIN,  SymbolID.REEL_9,  SymbolID.REEL_Q,  SymbolID.REEL_J,  SymbolID.REEL_SPECIAL_I, SymbolID.REEL_10, SymbolID.REEL_K,
						SymbolID.REEL_9,  SymbolID.REEL_JACKPOT,  SymbolID.REEL_SPECIAL_II, SymbolID.REEL_J, SymbolID.REEL_10,  SymbolID.REEL_FREESPIN,
						SymbolID.REEL_9,  SymbolID.REEL_SPECIAL_I,  SymbolID.REEL_10,  SymbolID.REEL_9,  SymbolID.REEL_J, SymbolID.REEL_J,
						SymbolID.REEL_BONUS1, SymbolID.REEL_9, SymbolID.REEL_JACKPOT, SymbolID.REEL_A, SymbolID.REEL_BONUS1, SymbolID.REEL_J, SymbolID.REEL_9,
						SymbolID.REEL_SPECIAL_II, SymbolID.REEL_Q, SymbolID.REEL_10, SymbolID.REEL_JACKPOT, SymbolID.REEL_A, SymbolID.REEL_9,
						SymbolID.REEL_SPECIAL_II, SymbolID.REEL_WILD, SymbolID.REEL_Q, SymbolID.REEL_BONUS1, SymbolID.REEL_J, SymbolID.REEL_10,
						SymbolID.REEL_A, SymbolID.REEL_FREESPIN, SymbolID.REEL_9, SymbolID.REEL_Q, SymbolID.REEL_J, SymbolID.REEL_SPECIAL_I,
						SymbolID.REEL_10, SymbolID.REEL_K, SymbolID.REEL_9, SymbolID.REEL_JACKPOT, SymbolID.REEL_SPECIAL_II, SymbolID.REEL_J,
						SymbolID.REEL_10, SymbolID.REEL_FREESPIN, SymbolID.REEL_9, SymbolID.REEL_SPECIAL_I, SymbolID.REEL_10, SymbolID.REEL_9,
						SymbolID.REEL_J, SymbolID.REEL_J, SymbolID.REEL_WILD
				},
				new SymbolID[] { SymbolID.REEL_SPECIAL_II, SymbolID.REEL_Q, SymbolID.REEL_K, SymbolID.REEL_FREESPIN, SymbolID.REEL_J, SymbolID.REEL_9,
						SymbolID.REEL_Q, SymbolID.REEL_SPECIAL_II, SymbolID.REEL_A, SymbolID.REEL_10,  SymbolID.REEL_JACKPOT, SymbolID.REEL_Q, SymbolID.REEL_9,  SymbolID.REEL_J, SymbolID.REEL_SPECIAL_I,  SymbolID.REEL_A, SymbolID.REEL_K,  SymbolID.REEL_10,
						SymbolID.REEL_9,  SymbolID.REEL_SPECIAL_II,  SymbolID.REEL_A, SymbolID.REEL_10, SymbolID.REEL_J, SymbolID.REEL_K, SymbolID.REEL_WILD,
						SymbolID.REEL_SPECIAL_I, SymbolID.REEL_10, SymbolID.REEL_Q, SymbolID.REEL_J, SymbolID.REEL_9, SymbolID.REEL_JACKPOT, SymbolID.REEL_FREESPIN, SymbolID.REEL_9, SymbolID.REEL_BONUS1, SymbolID.REEL_10, SymbolID.REEL_9,
						SymbolID.REEL_J, SymbolID.REEL_J, SymbolID.REEL_BONUS1, SymbolID.REEL_SPECIAL_II, SymbolID.REEL_Q, SymbolID.REEL_K, SymbolID.REEL_FREESPIN,
						SymbolID.REEL_J, SymbolID.REEL_9, SymbolID.REEL_Q, SymbolID.REEL_SPECIAL_II, SymbolID.REEL_A, SymbolID.REEL_10, SymbolID.REEL_JACKPOT,
						SymbolID.REEL_Q, SymbolID.REEL_9, SymbolID.REEL_J, SymbolID.REEL_SPECIAL_I, SymbolID.REEL_A,  SymbolID.REEL_K,  SymbolID.REEL_10,
						SymbolID.REEL_9,  SymbolID.REEL_SPECIAL_II,  SymbolID.REEL_A, SymbolID.REEL_10, SymbolID.REEL_J, SymbolID.REEL_K, SymbolID.REEL_WILD,
						SymbolID.REEL_SPECIAL_I, SymbolID.REEL_10, SymbolID.REEL_Q, SymbolID.REEL_J, SymbolID.REEL_9, SymbolID.REEL_JACKPOT, SymbolID.REEL_FREESPIN, SymbolID.REEL_9, SymbolID.REEL_BONUS1, SymbolID.REEL_10, SymbolID.REEL_9,
						SymbolID.REEL_J, SymbolID.REEL_J, SymbolID.REEL_BONUS1

				},
				new SymbolID[] { SymbolID.REEL_SPECIAL_II, SymbolID.REEL_J, SymbolID.REEL_WILD, SymbolID.REEL_FREESPIN, SymbolID.REEL_Q, SymbolID.REEL_10, SymbolID.REEL_J,
						SymbolID.REEL_A, SymbolID.REEL_JACKPOT, SymbolID.REEL_K, SymbolID.REEL_10, SymbolID.REEL_9,  SymbolID.REEL_A,  SymbolID.REEL_J,
						SymbolID.REEL_SPECIAL_I, SymbolID.REEL_Q, SymbolID.REEL_SPECIAL_II, SymbolID.REEL_9, SymbolID.REEL_10,  SymbolID.REEL_A,  SymbolID.REEL_J,
						SymbolID.REEL_K, SymbolID.REEL_Q, SymbolID.REEL_SPECIAL_I, SymbolID.REEL_10, SymbolID.REEL_9,  SymbolID.REEL_K,
						SymbolID.REEL_SPECIAL_II, SymbolID.REEL_A, SymbolID.REEL_JACKPOT,
						SymbolID.REEL_9, SymbolID.REEL_10, SymbolID.REEL_FREESPIN, SymbolID.REEL_9, SymbolID.REEL_BONUS1, SymbolID.REEL_10, SymbolID.REEL_9,
						SymbolID.REEL_J, SymbolID.REEL_J, SymbolID.REEL_SPECIAL_II, SymbolID.REEL_J, SymbolID.REEL_WILD, SymbolID.REEL_FREESPIN, SymbolID.REEL_Q,
						SymbolID.REEL_10, SymbolID.REEL_J, SymbolID.REEL_A, SymbolID.REEL_JACKPOT, SymbolID.REEL_K, SymbolID.REEL_10, SymbolID.REEL_9,
						SymbolID.REEL_A, SymbolID.REEL_J, SymbolID.REEL_SPECIAL_I, SymbolID.REEL_Q, SymbolID.REEL_SPECIAL_II, SymbolID.REEL_9, SymbolID.REEL_10,
						SymbolID.REEL_A, SymbolID.REEL_J, SymbolID.REEL_K, SymbolID.REEL_Q, SymbolID.REEL_SPECIAL_I, SymbolID.REEL_10, SymbolID.REEL_9, SymbolID.REEL_K,
						SymbolID.REEL_SPECIAL_II, SymbolID.REEL_A, SymbolID.REEL_JACKPOT, SymbolID.REEL_9, SymbolID.REEL_10, SymbolID.REEL_FREESPIN, SymbolID.REEL_9, SymbolID.REEL_BONUS1, SymbolID.REEL_10, SymbolID.REEL_9, SymbolID.REEL_J, SymbolID.REEL_J

				},
				new SymbolID[] { SymbolID.REEL_10, SymbolID.REEL_FREESPIN, SymbolID.REEL_SPECIAL_II, SymbolID.REEL_J, SymbolID.REEL_A, SymbolID.REEL_Q, SymbolID.REEL_10,
						SymbolID.REEL_J, SymbolID.REEL_A, SymbolID.REEL_SPECIAL_II, SymbolID.REEL_Q, SymbolID.REEL_FREESPIN, SymbolID.REEL_9,
						SymbolID.REEL_K, SymbolID.REEL_SPECIAL_I, SymbolID.REEL_A, SymbolID.REEL_SPECIAL_II, SymbolID.REEL_WILD, SymbolID.REEL_Q, SymbolID.REEL_9,
						SymbolID.REEL_K, SymbolID.REEL_SPECIAL_II, SymbolID.REEL_10, SymbolID.REEL_Q, SymbolID.REEL_BONUS1, SymbolID.REEL_9, SymbolID.REEL_A,
						SymbolID.REEL_K, SymbolID.REEL_J, SymbolID.REEL_SPECIAL_I, SymbolID.REEL_FREESPIN, SymbolID.REEL_9, SymbolID.REEL_BONUS1,
						SymbolID.REEL_10, SymbolID.REEL_9, SymbolID.REEL_J, SymbolID.REEL_J,SymbolID.REEL_J, SymbolID.REEL_BONUS1, SymbolID.REEL_10,
						SymbolID.REEL_FREESPIN, SymbolID.REEL_SPECIAL_II, SymbolID.REEL_J, SymbolID.REEL_A, SymbolID.REEL_Q, SymbolID.REEL_10,
						SymbolID.REEL_J, SymbolID.REEL_A, SymbolID.REEL_SPECIAL_II, SymbolID.REEL_Q, SymbolID.REEL_FREESPIN, SymbolID.REEL_9,
						SymbolID.REEL_K, SymbolID.REEL_SPECIAL_I, SymbolID.REEL_A, SymbolID.REEL_SPECIAL_II, SymbolID.REEL_WILD, SymbolID.REEL_Q, SymbolID.REEL_9,
						SymbolID.REEL_K, SymbolID.REEL_SPECIAL_II, SymbolID.REEL_10, SymbolID.REEL_Q, SymbolID.REEL_BONUS1, SymbolID.REEL_9, SymbolID.REEL_A,
						SymbolID.REEL_K, SymbolID.REEL_J, SymbolID.REEL_SPECIAL_I, SymbolID.REEL_FREESPIN, SymbolID.REEL_9, SymbolID.REEL_BONUS1,
						SymbolID.REEL_10, SymbolID.REEL_9, SymbolID.REEL_J, SymbolID.REEL_J, SymbolID.REEL_J, SymbolID.REEL_BONUS1

				}
		};

	}
}
