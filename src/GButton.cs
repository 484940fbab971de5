/*
 * Drives a button's look and sound from two flags, active and pressed. Whatever changes a flag
 * then calls UpdateSprites, which shows at most one of three optional sprite objects. Input
 * arrives through the OnEvent methods, which callers invoke for press and release; a press is
 * ignored while the button is inactive, and sounds play only when SoundManager.MUTE is false.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GButton : MonoBehaviour
{
    [SerializeField]
    GameObject _spriteActive;
    [SerializeField]
    GameObject _spritePressed;
    [SerializeField]
    GameObject _spriteInactive;

    [SerializeField]
    AudioSource _soundPress;
    [SerializeField]
    AudioSource _soundRelease;

    [SerializeField]
    bool _pulseButton;

    protected bool _isPressed;
    protected bool _isActive = true;

    /// <summary>
    /// Syncs the sprites with the starting flags, active and not pressed, so the active sprite
    /// shows first.
    /// </summary>
    public virtual void Start()
    {
        UpdateSprites();
    }

    void Update()
    {
    }

    /// <summary>
    /// When inactive, hides the active and pressed sprites and shows the inactive one; when active,
    /// shows the pressed sprite while pressed and the active sprite otherwise. Any unassigned
    /// sprite is skipped.
    /// </summary>
    void UpdateSprites()
    {
        if (_isActive)
        {
            if (_spriteInactive != null)
            {
                _spriteInactive.SetActive(false);
            }
            if (_spriteActive != null)
            {
                _spriteActive.SetActive(!_isPressed);
            }
            if (_spritePressed != null)
            {
                _spritePressed.SetActive(_isPressed);
            }
        }
        else
        {
            if (_spriteActive != null)
            {
                _spriteActive.SetActive(false);
            }
            if (_spritePressed != null)
            {
                _spritePressed.SetActive(false);
            }
            if (_spriteInactive != null)
            {
                _spriteInactive.SetActive(true);
            }
        }
	}

    public bool IsActive()
    {
        return _isActive;
    }
    
    public virtual void SetButtonActive(bool value)
    {
        _isActive = value;
        UpdateSprites();
    }

    public bool IsPressed()
    {
        return _isPressed;
    }

	public void SetPressed(bool isPressed)
	{
		_isPressed = isPressed;
		UpdateSprites();
	}

    public virtual void OnEventPressed()
    {
        if (!_isActive)
        {
            return;
        }
        _isPressed = true;
        
        UpdateSprites();
        
        if (_soundPress != null && !SoundManager.MUTE)
        {
            _soundPress.Play();
        }
    }

	/// <summary>
	/// Pressed is cleared either way, so the button returns to its unpressed look even if the
	/// pointer left it; only a release inside the button plays the release sound.
	/// </summary>
	public virtual void OnEventReleased(bool pointerInsideButtonArea)
	{
		if (pointerInsideButtonArea)
		{
			_isPressed = false;

			UpdateSprites();

            if (_soundRelease != null && !SoundManager.MUTE)
            {
                _soundRelease.Play();
            }
		}
		else
		{
            _isPressed = false;
			
			UpdateSprites();
		}
    }

    public virtual void OnEventMoved(Vector2 touchDeltaPosition)
    {
    }

    public GameObject SpriteActive()
    {
        return _spriteActive;
    }

    public GameObject SpritePressed()
    {
        return _spritePressed;
    }

    public GameObject SpriteInactive()
    {
        return _spriteInactive;
    }
}
