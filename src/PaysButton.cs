using UnityEngine;

/// <summary>
/// Pays button is used to show paytable panel when it is pressed
/// </summary>
[RequireComponent( typeof( Animator ) )]
public class PaysButton : GButton
{

	private Animator animator;
	
		/// <summary>
		/// The Animator may sit on a child, so it is looked up in children.
		/// </summary>
		public override void Start () {
		base.Start();
		animator = base.gameObject.GetComponentInChildren<Animator>();
	}
	
	public override void OnEventPressed()
	{
		base.OnEventPressed();
		animator.SetBool("Pressed", true);
	}
	
	/// <summary>
	/// Shows paytable panel
	/// </summary>
	public override void OnEventReleased ( bool pointerInsideButtonArea )
	{
		base.OnEventReleased ( pointerInsideButtonArea );
		animator.SetBool("Pressed", false);
		if(pointerInsideButtonArea){
		    Singleton<PytablePanel>.Instance.ShowPannel(true);
		    // The paytable event also locks the bet buttons until it closes.
		    EventManager.TriggerEvent(EventsInGame.PaytableOpened);
			// Hides the game banner while the paytable covers the screen.
			Singleton<AdmobGame>.Instance.HideGameBanner();
		}
	}
	
}
