/*
 * Keeps the number of active pay lines and drives each IG_WinLine to match it. Line IDs are
 * compared with <=, so a count of 5 activates the lines with IDs up to 5. Update deactivates any
 * line above the count every frame, and ActivateButtonSet turns lines at or below it back on.
 * DisplayWinLines flashes the active lines and shows background markers only from index count - 1
 * onward, so _backgroudWinLines must be at least as long as _winLines and the count must be at
 * least 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class IG_LineManager : MonoBehaviour
{
	[SerializeField]
	private int _activeWinLines = 15;

	[SerializeField]
	private List<GameObject> _winLines = new List<GameObject>();

	[SerializeField]
	private List<GameObject> _backgroudWinLines = new List<GameObject>();

	private void Awake()
	{
		this._activeWinLines = this._winLines.Count;
	}

	/// <summary>
	/// Start replaces the Awake value with 15, so the scene begins with 15 lines whatever the list
	/// size.
	/// </summary>
	private void Start()
	{
		this._activeWinLines = 15;
		this.ActivateButtonSet();
	}

	private void Update()
	{
		foreach (GameObject winLine in this._winLines)
		{
			IG_WinLine component = winLine.GetComponent<IG_WinLine>();
			if (component.GetID() > this._activeWinLines && component.GetActive())
			{
				component.Deactivate();
			}
		}
	}

	private void ActivateButtonSet()
	{
		for (int i = 0; i < this._winLines.Count; i++)
		{
			IG_WinLine component = this._winLines[i].GetComponent<IG_WinLine>();
			if (component.GetID() <= this._activeWinLines && !component.GetActive())
			{
				component.Activate();
			}
		}
	}

	public void DisplayWinLines()
	{
		this.ActivateButtonSet();
		for (int i = 0; i < this._winLines.Count; i++)
		{
			if (this._winLines[i].GetComponent<IG_WinLine>().GetID() <= this._activeWinLines)
			{
				this._winLines[i].GetComponent<IG_WinLine>().FlashWinLine();
			}
		}
		// Example: 15 lines and a count of 5 turn background indices 4 to 14 on and 0 to 3 off.
		for (int j = this._activeWinLines - 1; j < this._winLines.Count; j++)
		{
			this._backgroudWinLines[j].SetActive(true);
		}
		for (int k = 0; k < this._activeWinLines - 1; k++)
		{
			this._backgroudWinLines[k].SetActive(false);
		}
	}

	public void DisplayWinLines(int numberOfLines)
	{
		this._activeWinLines = numberOfLines;
		this.ActivateButtonSet();
		for (int i = 0; i < this._winLines.Count; i++)
		{
			if (this._winLines[i].GetComponent<IG_WinLine>().GetID() <= this._activeWinLines)
			{
				this._winLines[i].GetComponent<IG_WinLine>().FlashWinLine();
			}
		}
		for (int j = this._activeWinLines - 1; j < this._winLines.Count; j++)
		{
			this._backgroudWinLines[j].SetActive(true);
		}
		for (int k = 0; k < this._activeWinLines - 1; k++)
		{
			this._backgroudWinLines[k].SetActive(false);
		}
	}

	public void HideWinLines()
	{
		foreach (GameObject winLine in this._winLines)
		{
			winLine.GetComponent<IG_WinLine>().HideWinLine();
		}
	}

	/// <summary>
	/// The lines are shown before clamping, so a step past the last line displays with count + 1
	/// before the count is set back to the list size and false is returned.
	/// </summary>
	public bool IncrementWinLines()
	{
		this._activeWinLines++;
		this.DisplayWinLines();
		if (this._activeWinLines > this._winLines.Count)
		{
			this._activeWinLines = this._winLines.Count;
			return false;
		}
		return true;
	}

	/// <summary>
	/// The lines are displayed with the old count, and the decrement shows only at the next display
	/// call; false means the floor of 1 was reached.
	/// </summary>
	public bool DecrementWinLines()
	{
		this.DisplayWinLines();
		this._activeWinLines--;
		if (this._activeWinLines <= 0)
		{
			this._activeWinLines = 1;
			return false;
		}
		return true;
	}

	public void ShowWinLine(int index)
	{
		this._winLines[index].GetComponent<IG_WinLine>().ActivateAndGlow();
	}

	public void HideWinLine(int index)
	{
		this._winLines[index].GetComponent<IG_WinLine>().DeactivateGlowing();
	}

	/// <summary>
	/// Values below 1 are ignored, which keeps the count valid for the background index loops;
	/// nothing is redrawn until the next display call.
	/// </summary>
	public void SetNrOfLinesEnabled(int nrOfLines)
	{
		if (nrOfLines < 1)
		{
			return;
		}
		this._activeWinLines = nrOfLines;
	}
}
