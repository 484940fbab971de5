/*
 * Draws one pay line that fades out after it is flashed. Every frame, an active line shows its
 * symbol and colours its LineRenderer with the current transparency as alpha. It also lowers that
 * transparency by _fadeSpeed per second unless locked, and hides the line once it reaches zero.
 * Glowing makes the line and marker blink instead, and an inactive line hides its symbol, line and
 * marker.
 */
using UnityEngine;

public class IG_WinLine : MonoBehaviour
{
	[SerializeField]
	private int _winLineID;

	[SerializeField]
	private GameObject _winLineSymbol;

	[SerializeField]
	private GameObject glowingMarker;

	[SerializeField]
	private GameObject _winLine;

	private bool _glowing;

	[SerializeField]
	private float _transparency;

	private bool _lockTransparency;

	[SerializeField]
	private Color _lineColor = Color.red;

	[SerializeField]
	private float _fadeSpeed = 0.1f;

	private bool _active = true;

	private void Awake()
	{
	}

	private void Update()
	{
		if (this._active)
		{
			this._winLineSymbol.SetActive(true);
			this._lineColor.a = this._transparency;
			this._winLine.GetComponent<LineRenderer>().SetColors(this._lineColor, this._lineColor);
			if (this._transparency > 0f && !this._lockTransparency)
			{
				this._transparency -= this._fadeSpeed * Time.deltaTime;
			}
			if (this._transparency <= 0f)
			{
				this._winLine.SetActive(false);
			}
			else
			{
				this._winLine.SetActive(true);
			}
			if (this._glowing)
			{
				// Blinks on a 0.5 second cycle: visible in the second half of each cycle, which
				// overrides the fade result for that frame.
				if (Time.time % 0.5f > 0.25f)
				{
					this.glowingMarker.SetActive(true);
					this._winLine.SetActive(true);
				}
				else
				{
					this._winLine.SetActive(false);
					this.glowingMarker.SetActive(false);
				}
			}
		}
		else
		{
			this._winLineSymbol.SetActive(false);
			this._winLine.SetActive(false);
			this.glowingMarker.SetActive(false);
		}
	}

	public int GetID()
	{
		return this._winLineID;
	}

	public bool GetActive()
	{
		return this._active;
	}

	public void LockTransparency(bool value)
	{
		this._lockTransparency = value;
	}

	public void Activate()
	{
		this._active = true;
		this.FlashWinLine();
	}

	public void ActivateAndGlow()
	{
		this._glowing = true;
		this._active = true;
		this.FlashWinLine();
	}

	/// <summary>
	/// Hides the marker and line at once, but while the line is active and its transparency is
	/// above zero, the next Update shows the line again.
	/// </summary>
	public void DeactivateGlowing()
	{
		this._glowing = false;
		this.glowingMarker.SetActive(false);
		this._winLine.SetActive(false);
	}

	public void Deactivate()
	{
		this._active = false;
	}

	/// <summary>
	/// 1.1 is above full alpha, so at the default speed of 0.1 per second the value stays above 1
	/// for about a second and reaches zero after 11 seconds in all.
	/// </summary>
	public void FlashWinLine()
	{
		this._transparency = 1.1f;
	}

	public void HideWinLine()
	{
		this._transparency = 0f;
		this._glowing = false;
		this.glowingMarker.SetActive(false);
	}
}
