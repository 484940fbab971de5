using UnityEngine;

/// <summary>
/// A falling ice cube holding one fruit, the WinSymbol of its reel symbol. The cube shows the win
/// line on itself (colour, broken face) and hands the fruit's win animations on to the WinSymbol;
/// removed cubes go back to the ObjectPool.
/// </summary>
public class IceCubeScript : MonoBehaviour
{
	/// <summary>
	/// One fruit prefab per reel symbol, found by its mSymbolID.
	/// </summary>
	public WinSymbol[] mWinSymbolsPrefabs;
	public GameObject mBrokenFace;
	public SpriteRenderer mCubeSprite;

	/// <summary>
	/// The fruit in the cube; null once it has been sent to the basket.
	/// </summary>
	private WinSymbol mWinSymbol;
	private int mWinSimbolReel = -1;
	private int mWinSimbolRow = -1;
	private Color mCubeColor;

	void Awake()
	{
		mCubeColor = mCubeSprite.color;
	}

	// A result cube needs nothing at start or per frame; FallingCubeFalse, the decoy, builds on
	// both.
	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
	}

	/// <summary>
	/// Puts the fruit of the symbol in the cube, at rest, and shows the cube whole and in its own
	/// colour again. A fruit of another symbol is replaced; a cube taken from the pool may still hold
	/// the right one.
	/// </summary>
	public void AsignSimbolWinSymbol(GamesClasses.SymbolID symbolID)
	{
		if (mWinSymbol != null && mWinSymbol.mSymbolID != symbolID)
		{
			Destroy(mWinSymbol.gameObject);
			mWinSymbol = null;
		}

		if (mWinSymbol == null)
		{
			foreach (WinSymbol winSymbolPrefab in mWinSymbolsPrefabs)
			{
				if (winSymbolPrefab.mSymbolID == symbolID)
				{
					GameObject winSymbolObj = GameObject.Instantiate(winSymbolPrefab.gameObject) as GameObject;
					winSymbolObj.transform.parent = this.transform;
					mWinSymbol = winSymbolObj.GetComponent<WinSymbol>();
					break;
				}
			}
		}

		// Back to the middle of the cube, full size and idle, whatever its last win left.
		mWinSymbol.startIdleWinSymbol();
		mWinSimbolReel = -1;
		mWinSimbolRow = -1;
		showBrokenFace(false);
		setCubeCollor(mCubeColor);
	}

	/// <summary>
	/// A decoy cube taken from the pool falls freely, so the motion it left with is stopped.
	/// </summary>
	public void ResetIceCube()
	{
		Rigidbody cubeBody = GetComponent<Rigidbody>();
		cubeBody.velocity = Vector3.zero;
		cubeBody.angularVelocity = Vector3.zero;
	}

	/// <summary>
	/// Takes the cube off the scene and back into the pool.
	/// </summary>
	public void DeactivateFruit()
	{
		Singleton<ObjectPool>.Instance.PoolObject(this.gameObject);
	}

	/// <summary>
	/// Breaks a cube that is cleared from the reels: it bursts into a small explosion and goes back
	/// to the pool.
	/// </summary>
	public void StartTransformToShaters()
	{
		showBrokenFace(true);
		GameObject smallExplosion = Singleton<ObjectPool>.Instance.GetObjectForType(PoolableObjectsType.SmallExplosionIceFruits, true);
		if (null != smallExplosion)
		{
			smallExplosion.transform.position = this.transform.position;
			smallExplosion.transform.rotation = this.transform.rotation;
		}
		Singleton<GReelsController>.Instance.PlaySoundCubeBreak();
		// The same short delay as a decoy's, so the explosion starts before the cube is removed.
		Invoke("DeactivateFruit", 0.1f);
	}

	public void linckIceCubeToWinLine(int row, int reel)
	{
		mWinSimbolRow = row;
		mWinSimbolReel = reel;
		mWinSymbol.linckWinSymbolToWinLine(row, reel);
	}

	public int getWinSimbolReel()
	{
		return mWinSimbolReel;
	}

	public int getWinSimbolRow()
	{
		return mWinSimbolRow;
	}

	/// <summary>
	/// The fruit flies out of the cube to the basket and is no longer the cube's; a cube on two
	/// winning lines is asked twice and sends it once.
	/// </summary>
	public void SendFruitToBasket(Vector3 target)
	{
		if (mWinSymbol != null)
		{
			mWinSymbol.goToBottle(target);
			mWinSymbol = null;
		}
	}

	// The fruit may already be on its way to the basket when its line is reset, so the calls below
	// that reach the fruit skip a cube without one.

	public void setUpMostImortantSymbol()
	{
		if (mWinSymbol != null)
		{
			mWinSymbol.ChangeLayerToMostImportantSimbol();
		}
	}

	public void ApllyWinSymbolScale(Vector3 scale)
	{
		if (mWinSymbol != null)
		{
			mWinSymbol.transform.localScale = scale;
		}
	}

	/// <summary>
	/// The wild fruit's own particles, which its WinSymbol keeps switched off.
	/// </summary>
	public void PlayWildParticles(bool play)
	{
		if (mWinSymbol != null && mWinSymbol.mParticleSystem != null)
		{
			mWinSymbol.mParticleSystem.gameObject.SetActive(play);
			if (play)
			{
				mWinSymbol.mParticleSystem.Play();
			}
			else
			{
				mWinSymbol.mParticleSystem.Stop();
			}
		}
	}

	public void showBrokenFace(bool show)
	{
		mBrokenFace.SetActive(show);
	}

	public void setCubeCollor(Color color)
	{
		mCubeSprite.color = color;
	}

	public void showWinningAnimCube()
	{
		if (mWinSymbol != null)
		{
			mWinSymbol.startFruitWinAnimation();
		}
	}

	public void showIdleWinningAnimCube()
	{
		if (mWinSymbol != null)
		{
			mWinSymbol.startIdleWinningAnim();
		}
	}

	public void forceIdleWinningAnimCube()
	{
		if (mWinSymbol != null)
		{
			mWinSymbol.forceIdleWinAnimation();
		}
	}
}
