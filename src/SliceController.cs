/*
 * Controls one slice: a fading overlay, a multiplier label, win animations and symbol sorting.
 * Every frame, Update writes the interpolator's value into the overlay's alpha. EnableSlice swaps
 * in a new interpolator that starts from the current alpha, so a fade can reverse mid-way without
 * a jump.
 */
using UnityEngine;
using TMPro;
public class SliceController : MonoBehaviour

{
    /// <summary>
    /// The zero start, end and time keep the overlay at alpha 0 until EnableSlice is called.
    /// </summary>
    private GamesClasses.Interpoler sliceInterp = new GamesClasses.Interpoler(0f, 0f, 0f);

	public SpriteRenderer sprRendSlcieOverlay;

	public SpriteRenderer sprRendSliceSymbol;

	private float sliceAlpha = 0f;

	private TextMeshPro multiplierText;

	private int multiplierValue = 0;

	/// <summary>
	/// The fade-in value 0.1 and the fade-out value 0.5 are passed as the interpolator's time
	/// argument, so fading out takes longer.
	/// </summary>
	private float interTime = 0.1f;

	private float interTimOff = 0.5f;

	private Animator sliceAnimator;

	private int sliceWonHash;

	private int sliceIdleHash;

	public ParticleSystem burstParticleSistem;

	public ParticleSystem glowParticleSistem;

    void Awake()
    {
        this.multiplierText = GetComponentInChildren<TextMeshPro>();
        this.sliceAnimator = GetComponent<Animator>();

        this.sliceWonHash = Animator.StringToHash("SliceWon");
        this.sliceIdleHash = Animator.StringToHash("SliceIdle");
    }

    public void EnableSlice(bool enable)
    {
        if (enable)
        {
            // Starting from sliceAlpha means a fade interrupted at 0.6 continues from 0.6 instead
            // of jumping back.
            this.sliceInterp = new GamesClasses.Interpoler(this.sliceAlpha, 1, this.interTime);
        }
        else
        {
            this.sliceInterp = new GamesClasses.Interpoler(this.sliceAlpha, 0, this.interTimOff);
        }
    }

	private void Update()
	{
		this.sliceAlpha = this.sliceInterp.getCurentValue(Time.deltaTime);

		// Color is a struct, so it is copied, changed and assigned back; setting the alpha on the
		// property directly would not compile.
		Color sliceOverlayColor = this.sprRendSlcieOverlay.color;

		sliceOverlayColor.a = this.sliceAlpha;

		this.sprRendSlcieOverlay.color = sliceOverlayColor;
	}

	public void setSliceMultiplier(int multilier)
	{
		this.multiplierValue = multilier;

		// A multiplier of 0 clears the label; for example, 3 shows "X3".
		if (multilier != 0)
		{
			this.multiplierText.text = "X" + multilier;
		} else
		{
			this.multiplierText.text = string.Empty;
		}
	}

    public void EnableWinSliceAnimations()
    {
        this.sliceAnimator.Play(this.sliceWonHash);

        this.burstParticleSistem.Play();
        this.glowParticleSistem.Play();
    }

    public void DisableWinSliceAnimations()
    {
        // Returning to the idle state and stopping both particle systems undoes
        // EnableWinSliceAnimations.
        this.sliceAnimator.Play(this.sliceIdleHash);

        this.burstParticleSistem.Stop();
        this.glowParticleSistem.Stop();
    }

    public void SetSliceSimbolSortingOrder(int order)
    {
        this.sprRendSliceSymbol.sortingOrder = order;
    }
}
