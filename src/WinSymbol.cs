/*
 * Controls one fruit symbol: its animator states, its sprite sorting layer, its offset when placed
 * on a win line, and its flight to the bottle along an added Bezier component. Awake caches the
 * animator, renderers, child object, particle system and state hashes that the other methods use.
 */
using UnityEngine;
using System.Collections;

public class WinSymbol : MonoBehaviour {

	/// <summary>
	/// Per-reel (five) and per-row (three) local offsets applied when the symbol is placed on a win
	/// line.
	/// </summary>
	float[] reelOffset = new float[]{-0.045f, -0.01f, 0f, 0.01f, 0.03f};
	float[] rowOffset = new float[]{0.029f, 0.029f, 0f};

	private SortingLayerState mCurentSortingLayer = SortingLayerState.Cube;
	
	Animator animator;
	SpriteRenderer[] sprRenderers;
	bool sendToBootle = false;
	GameObject mWinSymbolObj;
	public GamesClasses.SymbolID mSymbolID;
	public ParticleSystem mParticleSystem = null;

    int animatorStateIdHash;
	int animatorFruit_Idle_Hash;
	int animatorFruit_IdleAction1_Hash;
	int animatorFruit_IdleWinAnimation_Hash;
	int animatorFruit_WinAnimation_Hash;
	int animatorFruit_FruitGoesInBottle_Hash;

	/// <summary>
	/// Values written to the animator's "AnimState" integer parameter; they are not contiguous.
	/// </summary>
	private enum AnimationStates : int
	{
		FruitIdle = 0,
		FruitIdleAction1 = 1,
		FruitIdleWinAnimation = 4,
		FruitWinAnimation = 5,
		FruitGoesInBottle = 6
	}
	
    void Awake() 
	{
		animator = gameObject.GetComponentInChildren<Animator>();

		sprRenderers = this.gameObject.GetComponentsInChildren<SpriteRenderer>();

        animatorStateIdHash = Animator.StringToHash("AnimState");

		animatorFruit_Idle_Hash = Animator.StringToHash("FruitIdle");
		animatorFruit_IdleAction1_Hash = Animator.StringToHash("FruitIdleAction1");
		animatorFruit_IdleWinAnimation_Hash = Animator.StringToHash("FruitIdleWinAnimation");
		animatorFruit_WinAnimation_Hash = Animator.StringToHash("FruitWinAnimation");
		animatorFruit_FruitGoesInBottle_Hash = Animator.StringToHash("FruitGoesInBottle");
		mWinSymbolObj = this.gameObject.transform.GetChild(0).gameObject;
			
		mParticleSystem = GetComponentInChildren<ParticleSystem>();
		if(mParticleSystem != null)
		{
			// Particles start hidden here and again in OnEnable, so only startFruitWinAnimation
			// shows them.
			mParticleSystem.gameObject.SetActive(false);
		}

    }
	
	void OnEnable(){
		StartCoroutine(showIdleActions());

		if(mParticleSystem != null)
		{
			mParticleSystem.gameObject.SetActive(false);
		}
	}
	public void ChangeLayer(SortingLayerState layer)
	{
		
		// A layer that is already set is skipped; otherwise LayerOrder.layerNames supplies the
		// name given to every cached renderer.
		if(mCurentSortingLayer != layer)
		{
			mCurentSortingLayer = layer;
			string layerName;
			LayerOrder.layerNames.TryGetValue(layer, out layerName);
			
			foreach(SpriteRenderer iSpRenderer in sprRenderers)
			{
				iSpRenderer.sortingLayerName = layerName;
			}
		}
		
	}
	public void ChangeLayerToMostImportantSimbol()
	{
		ChangeLayer(SortingLayerState.WinAnimationSpecial);
	}
	public void startIdleWinSymbol()
	{
		
		mWinSymbolObj.transform.localScale = new Vector3(1, 1, 1);
		// The Vector4 converts to Vector3 and the w part is dropped.
		mWinSymbolObj.transform.localPosition = new Vector4(0, 0, 0, 0);
		this.transform.localScale = new Vector3(1, 1, 1);
		this.transform.localPosition = new Vector4(0, 0, 0, 0);
		foreach(SpriteRenderer iSpRenderer in sprRenderers)
		{
			iSpRenderer.color = new Color(iSpRenderer.color.r, iSpRenderer.color.g, iSpRenderer.color.b, 1);
		}

		animator.Play(animatorFruit_Idle_Hash);
	}

	public void linckWinSymbolToWinLine(int rowNumber, int reelNumber)
	{
		animator.Play(animatorFruit_IdleWinAnimation_Hash);
		
		// Arguments come in (row, reel) order, the reverse of the offset tables' declaration
		// order.
		this.transform.localPosition = new Vector4(reelOffset[reelNumber], rowOffset[rowNumber], 0 , 0);
	}

	public void forceIdleWinAnimation()
	{
		animator.Play(animatorFruit_IdleWinAnimation_Hash);
	}

	public void startIdleWinningAnim()
	{
		animator.SetInteger(animatorStateIdHash, (int)AnimationStates.FruitIdleWinAnimation);
	}

	public void startFruitWinAnimation()
	{
		// Only the jackpot and the two special symbols show particles.
		if(mSymbolID == GamesClasses.SymbolID.REEL_JACKPOT || mSymbolID == GamesClasses.SymbolID.REEL_SPECIAL_II || mSymbolID == GamesClasses.SymbolID.REEL_SPECIAL_I)
		{
			mParticleSystem.gameObject.SetActive(true);
		}
		animator.SetInteger(animatorStateIdHash, (int)AnimationStates.FruitWinAnimation);
		ChangeLayer(SortingLayerState.WinAnimation);
	}

	public void goToBottle(Vector3 basketPostion)
	{
		transform.parent = Singleton<ObjectPool>.Instance.containerInUseObjects.transform;

		StartCoroutine(sendFruit(basketPostion));
	}

	IEnumerator sendFruit(Vector3 basketPostion)
	{
		sendToBootle = true;
		// A random delay of 0 to 1 second keeps several fruits from leaving together.
		yield return new WaitForSeconds(Random.Range(0f, 1f));
		// An existing Bezier means a flight is already running, so no second one is added.
		if (gameObject.GetComponent<Bezier>() == null) {
			this.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			Bezier bez = gameObject.AddComponent<Bezier>();
			bez.controlPoints = CommonMethods.GetRandomMidpointsArray(transform.position, basketPostion, 2, 0, 2, 2);
			bez.runingTime = Random.Range(0.3f, 0.9f);
			bez.fBezierHasReacheFinalPos = OnBezierFinished;
		}
	}

	void OnBezierFinished() {
		// The flag makes sure a finished curve triggers the bottle animation only for a flight
		// started by goToBottle.
		if(sendToBootle)
		{
			Destroy(GetComponent<Bezier>());
			animator.Play(animatorFruit_FruitGoesInBottle_Hash);
			sendToBootle = false;
		}
	}

	public void SendToPool()
	{
		// Destroys the whole GameObject.
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Started in each OnEnable; it loops without end, switching to the idle action every 1.5 to 10
	/// seconds.
	/// </summary>
	IEnumerator showIdleActions()
	{
		while(true)
		{
			yield return new WaitForSeconds( Random.Range(1.5f, 10f));
			animator.SetInteger(animatorStateIdHash, (int)AnimationStates.FruitIdleAction1);
		}
	}
}
