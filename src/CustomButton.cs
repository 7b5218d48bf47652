/*
 * Swaps a UI button's image between a normal and a pressed sprite as pointer events arrive, and
 * dims the background and icon when the button is made non-interactable. Awake stores the sprite
 * shown at load as the normal sprite. pointDown and pointUp set and clear a pressed flag, and
 * pointEnter and pointExit swap sprites only while that flag is set, so sliding off a held button
 * shows it released and sliding back shows it pressed. Every pointer handler does nothing while
 * the Button is non-interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CustomButton : MonoBehaviour {

	// Serialized fields
	[Header("Image")]
	public Image        image; 

	[Header("Icons")]
	public Sprite       pressedIcon;

	[Header("Text")]
	public bool haveText;
	public TMPro.TextMeshProUGUI text;

	[Header("Interactable elements")]
	public Image backgroundImg;
	public Image iconImg;

	private bool        wasClicked;
	public Sprite       mNormalIcon;
	public Image        pressedIconImg;
    private RectTransform textPos;
	private Button      mButton;


	private void Awake () {
		mNormalIcon = image.sprite;

        mButton     = GetComponent<Button>();
    }

	private void Start() {
        if (!mButton.interactable) {
            setInteractable(false);
        }
    }

    public void pointDown() {
        if (!mButton.interactable)
            return;

        wasClicked = true;
		image.sprite = pressedIcon;
	}

	public void pointUp() {
        if (!mButton.interactable)
            return;

        wasClicked = false;
		image.sprite = mNormalIcon;
	}

	public void pointEnter() {
        if (!mButton.interactable)
            return;

        if (!wasClicked)
			return;
		
		image.sprite = pressedIcon;
	}

	public void pointExit() {
        if (!mButton.interactable)
            return;

        if (!wasClicked)
			return;

		image.sprite = mNormalIcon;
	}

    public void setInteractable(bool _interactable) {
        // Another script can call this before Awake has run, so the Button is fetched here when it
        // is not yet cached.
        if (!mButton)
            mButton = GetComponent<Button>();

        if (_interactable) {
            mButton.interactable = true;
            // A zero-length DOFade sets the alpha at once: 1 when enabled, 0.5 when disabled.
            backgroundImg.DOFade(1, 0f);
            iconImg.DOFade(1, 0f);
        }
        else {
            mButton.interactable = false;
            backgroundImg.DOFade(0.5f, 0f);
            iconImg.DOFade(0.5f, 0f);
        }
    }

    /// <summary>
    /// Only stores the sprites; the image keeps its current sprite until updateImages or the next
    /// pointer event.
    /// </summary>
    public void changeIcon(Sprite _normal, Sprite _pressed) {
        mNormalIcon = _normal;
        pressedIcon = _pressed;
    }

    public void updateImages() {
        image.sprite = mNormalIcon;
    }

}
