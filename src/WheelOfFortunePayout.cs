/*
 * Runs a wheel bonus round. Awake takes the last spin's win as the stake.
 * GenerateBonusGameMultipliers must run before any spin, to set the multiplier table and reset the
 * session total. Then GetBonusGameResult spins until a zero multiplier lands.
 */
using UnityEngine;
using System;
using GamesClasses;

public class WheelOfFortunePayout : Singleton<WheelOfFortunePayout>
{
	private int[] multiplyersArray = { 0, 2, 0, 2 };

	private System.Random rnd = new System.Random();

	private const int NrOfGameMultipliers = 101;

	public int[] curBonusMultipliers;

	/// <summary>
	/// Initializes a new instance of the <see cref="WheelOfFortunePayout"/> class.
	/// </summary>
	public WheelOfFortunePayout()
	{

    }
	
	private int gambleAmount;
	public int getGambleAmount()
	{
		return this.gambleAmount;
	}
	private int winAmount;
	public int WinAmount
	{
		get
		{
			return this.winAmount;
		}
	}
	private int curentSesionWinAmount;
	public int CurentSesionWinAmount
	{
		get
		{
			return this.curentSesionWinAmount;
		}
	}
	
	// Use this for initialization
	public override void Awake()
	{
		base.Awake();
		
		gambleAmount = ReelsPayout.getLastSpinWinAmount();
	}

	private int betPerLine;
	public void GenerateBonusGameMultipliers(int numberOfBonusSymbols, int betPerLine)
	{
		curBonusMultipliers = multiplyersArray;
		this.curentSesionWinAmount = 0;
		this.betPerLine = betPerLine;
	}

	public int GetBonusGameResult(ref int pNrOfDiceRolls, ref int pNrOfJellyFishHits)
	{
        // With {0, 2, 0, 2}, each spin stops the round with chance one half. With a stake of 10,
        // landing on indices 1, 3, then 0 adds 20 and 20 and returns 40.
        for (int multiplyerIndex = getSpinResults(); curBonusMultipliers[multiplyerIndex] != 0; multiplyerIndex = getSpinResults()) { }
		return curentSesionWinAmount;
	}

	public int getSpinResults()
	{
		this.winAmount = 0;
		// The upper bound of Next is exclusive, so the index covers 0..3.
		int benzileLocation = rnd.Next(0, curBonusMultipliers.Length);
		this.winAmount = gambleAmount * curBonusMultipliers[benzileLocation];
		this.curentSesionWinAmount += winAmount;
        return benzileLocation;
    }
}
