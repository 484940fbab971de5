/*
 * Runs the paytable panel. Awake caches the child Animator, fills the symbol multiplier texts from
 * the static table and then deactivates the panel. ShowPannel drives the animator's "state"
 * integer: 1 shows and 2 hides. mPanelVisible keeps repeated calls from restarting the animation.
 * ShowPaytablePage shows only the current page and hides the prev or next button at either end.
 */
using UnityEngine;

public class PytablePanel : Singleton<PytablePanel>
{
	Animator animator;
	bool mPanelVisible = false;

	public GameObject[] paytablePages;
	public GameObject prevPageButton;
	public GameObject nextPageButton;
	public TMPro.TextMeshPro[] symbolMultipliers;

	int currentPage = 0;
	
	/// <summary>
	/// Only rows 1 to 11 are read, by UpdateSymbolsPaytableValues; column 0 is never read there.
	/// </summary>
	public static int[][] paytableMultipliers = new int[][]
	{
		new int[]{ 0, 0, 0, 0, 0 },
		new int[]{ 0, 10, 45, 170, 350 },
		new int[]{ 0, 7, 30, 99, 250 },
		new int[]{ 0, 8, 35, 130, 300 },
		new int[]{ 0, 0, 35, 80, 240 },
		new int[]{ 0, 0, 30, 70, 180 },
		new int[]{ 0, 0, 25, 60, 140 },
		new int[]{ 0, 0, 20, 50, 90 },
		new int[]{ 0, 0, 17, 40, 70 },
		new int[]{ 0, 0, 12, 30, 50 },
		new int[]{ 0, 19, 69, 229, 1000 },
		new int[]{ 0, 0, 10, 30, 90 },
		new int[]{ 0, 1, 2, 3, 4 }
	};

	public override void Awake()
	{
		base.Awake();

		animator = gameObject.GetComponentInChildren<Animator>();

		UpdateSymbolsPaytableValues();

		gameObject.SetActive(false);
	}

	public void ShowPannel(bool show)
	{
		if(show == true)
		{
			gameObject.SetActive(true);

			if(mPanelVisible == false)
			{
				// The page resets only when the panel goes from hidden to shown.
				currentPage = 0;

				animator.SetInteger("state", 1);
				mPanelVisible = true;
			}
		}
		else if(mPanelVisible == true)
		{
			animator.SetInteger("state", 2);
			mPanelVisible = false;
		}
	}

	public void SetInactive()
	{
		gameObject.SetActive(false);
	}

	public void PaytableIdleState()
	{
		if(mPanelVisible == true)
			animator.SetInteger("state", 3);
	}

	void HideAllPaytablePages()
	{
		if(paytablePages != null)
		{
			for(int i = 0; i < paytablePages.Length; i++)
			{
				if(i != currentPage)
					paytablePages[i].SetActive(false);
			}
		}
	}

	public void ShowPaytablePage()
	{
		if(paytablePages == null) return;

		if(paytablePages != null)
		{
			for(int i = 0; i < paytablePages.Length; i++)
			{
				if(i != currentPage)
					paytablePages[i].SetActive(false);
			}
		}
			
		paytablePages[currentPage].SetActive(true);

		if(currentPage == 0)
		{
			prevPageButton.SetActive(false);
		}
		else
		{
			prevPageButton.SetActive(true);
		}

		if(currentPage == paytablePages.Length - 1)
		{
			nextPageButton.SetActive(false);
		}
		else
		{
			nextPageButton.SetActive(true);
		}
	}

	public void ShowBackPaytablePage()
	{
		// The previous button is hidden on page 0, which keeps this index from going below zero.
		currentPage--;
		ShowPaytablePage();
	}

	public void ShowNextPaytablePage()
	{
		currentPage++;
		ShowPaytablePage();
	}

	public void UpdateSymbolsPaytableValues()
	{
		for(int s = 0; s < 11; s++)
		{
			symbolMultipliers[s].text = string.Empty;

			// The loop runs from column 4 down to 1 and skips zeros. Row 1 gives
			// "350\n170\n45\n10\n", while row 4 gives only three lines.
			for(int m = 4; m >= 1; m--)
			{
				if(paytableMultipliers[s + 1][m] > 0)
				{
					symbolMultipliers[s].text += paytableMultipliers[s + 1][m] + "\n";
				}
			}
		}
	}
}
