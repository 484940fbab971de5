/*
 * Table cell for one leaderboard entry, with rank, score and name texts, a button, three medal
 * images and an underline image; ActivateMedals swaps the rank number for a medal on the top three
 * places.
 */
using UnityEngine;
using UnityEngine.UI;
using Prinovio;

namespace Prefabs
{
	public class ScoreCell : TableViewCell
	{
		public Text Rank;
		public Text Score;
		public Text Name;
		public Button Btn;
		public Image GoldMedal;
		public Image SilverMedal;
		public Image BronzeMedal;
		public Image UserUndelineImage;

		public void ActivateMedals(int place)
		{
			// Places 1 to 3 hide the rank and show exactly one medal; place 0 or below hides the
			// rank and leaves the medals as they were.
			if(place < 4)
			{
				Rank.gameObject.SetActive(false);

				if(place == 1)
				{
					GoldMedal.gameObject.SetActive(true);
					SilverMedal.gameObject.SetActive(false);
					BronzeMedal.gameObject.SetActive(false);
				}
					else if(place == 2)
				{
					GoldMedal.gameObject.SetActive(false);
					SilverMedal.gameObject.SetActive(true);
					BronzeMedal.gameObject.SetActive(false);
				}
				else if(place == 3)
				{
					GoldMedal.gameObject.SetActive(false);
					SilverMedal.gameObject.SetActive(false);
					BronzeMedal.gameObject.SetActive(true);
				}
			}
			else
			{
				GoldMedal.gameObject.SetActive(false);
				SilverMedal.gameObject.SetActive(false);
				BronzeMedal.gameObject.SetActive(false);
				
				Rank.gameObject.SetActive(true);
			}
		}
	}
}
