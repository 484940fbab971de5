/*
 * Bomb power-up button. It shows the bomb count on its child TextMeshPro labels and keeps
 * bombEnabledFlag in step with its active state. BonusSceneController is told to enable or disable
 * bomb placement accordingly. A tap only triggers ShowPlantBombsMessage. Game events refresh the
 * count, turn the button off on a dice roll, and turn it back on after collection when bombs
 * remain and no tutorial runs.
 */
using UnityEngine;

public class PowerUpButtonBomb : GButton {

	/// <summary>
	/// Found once in Awake; every label gets the same text.
	/// </summary>
	private TMPro.TextMeshPro[] nrOfPowerUps;

	/// <summary>
	/// Lets the SetButtonActive override fire BombEnabled and enable placement only on a
	/// false-to-true change.
	/// </summary>
	private bool bombEnabledFlag;
	
	// Use this for initialization
	void Awake () {
		
		nrOfPowerUps = GetComponentsInChildren<TMPro.TextMeshPro>();
	}
	
	void OnEnable()
	{
		EventManager.StartListening (EventsInGame.BombPlaced, BombPlaced);
		EventManager.StartListening (EventsInGame.RollTheDiceButtonPressed, RollTheDiceButtonPressed);
		EventManager.StartListening (EventsInGame.CollectAnimationsFinihed, CollectAnimationsFinihed);
		
		EventManager.StartListening(EventsInGame.InAppBombsPurchased, updateBombsNumber);
		
		EventManager.StartListening (EventsInGame.InAppPurchasePanelOpened, InAppPurchasePanelOpened);
		EventManager.StartListening (EventsInGame.InAppPurchasePanelClosed, InAppPurchasePanelClosed);
		EventManager.StartListening(EventsInGame.FirstMultiplierCollected, CollectAnimationsFinihed);

	}
	
	void OnDisable() 
	{
		EventManager.StopListening (EventsInGame.BombPlaced, BombPlaced);
		EventManager.StopListening (EventsInGame.RollTheDiceButtonPressed, RollTheDiceButtonPressed);
		EventManager.StopListening (EventsInGame.CollectAnimationsFinihed, CollectAnimationsFinihed);
		
		EventManager.StopListening(EventsInGame.InAppBombsPurchased, updateBombsNumber);
		
		EventManager.StopListening (EventsInGame.InAppPurchasePanelOpened, InAppPurchasePanelOpened);
		EventManager.StopListening (EventsInGame.InAppPurchasePanelClosed, InAppPurchasePanelClosed);
		EventManager.StopListening(EventsInGame.FirstMultiplierCollected, CollectAnimationsFinihed);

	}
	
	/// <summary>
	/// The label is set first; with zero bombs updateBombsNumber already deactivates the button.
	/// </summary>
	public override void Start()
	{
		base.Start();
		
		updateBombsNumber();
		SetButtonActive(false);
	}
	
	
	public override void OnEventReleased(bool pointerInsideButtonArea) 
	{
		
		if (_isActive)
		{
			
			base.OnEventReleased(pointerInsideButtonArea);

			if (pointerInsideButtonArea) 
			{

				EventManager.TriggerEvent(EventsInGame.ShowPlantBombsMessage);

			}


			
		}
		
	}
	
	
	/// <summary>
	/// Example: with the flag false, SetButtonActive(true) fires BombEnabled and
	/// EnableBombPlacement(true). A second call with the flag true only reactivates the base
	/// button.
	/// </summary>
	public override void SetButtonActive(bool value)
	{
		base.SetButtonActive(value);
		
		if (value && !bombEnabledFlag)
		{
			
			EventManager.TriggerEvent(EventsInGame.BombEnabled);
			EnableBombPlacement(true);
			
		}
		else if (!value && bombEnabledFlag)
		{
			
			EnableBombPlacement(false);
			
		}
		
	}
	
	/// <summary>
	/// Net result: button active and flag true, but placement disabled in the scene.
	/// </summary>
	void InAppPurchasePanelOpened()
	{
		SetButtonActive(true);
		
		Singleton<BonusSceneController>.Instance.BombPowerUpDisabled();
	}
	
	/// <summary>
	/// Uses base.SetButtonActive, which skips the override, so no BombEnabled event fires; with
	/// zero bombs the flag is left unchanged.
	/// </summary>
	void InAppPurchasePanelClosed()
	{
		
		if (GameDataManager.persData.NrOfBomsbs == 0)
		{
			base.SetButtonActive(false);
		}
		else
		{
			EnableBombPlacement(true);
			base.SetButtonActive(true);
		}
		
	}
	
	void BombPlaced()
	{
		updateBombsNumber();
	}
	
	/// <summary>
	/// With zero bombs, SetButtonActive(false) runs once per label, so with no labels it never
	/// runs.
	/// </summary>
	void updateBombsNumber()
	{
		
		if (GameDataManager.persData.NrOfBomsbs == 0)
		{
			for (int i = 0;i< nrOfPowerUps.Length;i++) 
			{
				nrOfPowerUps[i].text = "X0";
				SetButtonActive(false);
			}
			
		}
		else
		{
			
			for (int i = 0;i< nrOfPowerUps.Length;i++) 
			{
				// For example, 3 bombs gives "x3".
				nrOfPowerUps[i].text = "x"+GameDataManager.persData.NrOfBomsbs;			
			}
			
		}
	}
	
	/// <summary>
	/// Clearing the flag first means the SetButtonActive(false) below only deactivates the base
	/// button.
	/// </summary>
	void RollTheDiceButtonPressed()
	{
		if (bombEnabledFlag)
		{
			EnableBombPlacement(false);
		}
		
		SetButtonActive(false);
		
	}
	
	void CollectAnimationsFinihed()
	{
		//activate button
		if ((GameDataManager.persData.NrOfBomsbs > 0) && !BonusTutorialController.IsTutorialOn)
		{
			SetButtonActive (true);
		}
		
	}
	
	/// <summary>
	/// The flag is stored before the count check. With zero bombs, the button is forced inactive
	/// and placement is disabled whatever enable says.
	/// </summary>
	private void EnableBombPlacement(bool enable)
	{
		bombEnabledFlag = enable;
		
		if (GameDataManager.persData.NrOfBomsbs == 0)
		{
			base.SetButtonActive(false);
			Singleton<BonusSceneController>.Instance.BombPowerUpDisabled();
		}
		else if (enable)
		{
			Singleton<BonusSceneController>.Instance.BombPowerUpEnabed();
		}
		else
		{
			Singleton<BonusSceneController>.Instance.BombPowerUpDisabled();
		}
		
	}
	
	
	
}
