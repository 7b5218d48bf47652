using System;
using UnityEngine;

/// <summary>
/// Renders one outfit layer. Every LateUpdate, after the animator has picked the frame, applyOutfit
/// rebuilds each SpriteRenderer's sprite from the texture named by partName in Resources. The
/// current sprite rect is kept, so the animated frame survives with the outfit texture on it. An
/// empty name hides the renderer, and the previous generated sprite is destroyed once replaced.
/// </summary>
public class SetPart : MonoBehaviour {
    public  string partName;
    private SpriteRenderer mSpriteR;
    private Renderer mRender;
    private Sprite mSkinSprite;
    
    void Awake () {
        mSpriteR = GetComponent <SpriteRenderer>();
        mRender     = GetComponent<Renderer>();
    }

    void LateUpdate () {
        applyOutfit ();
    }

    public void deactivatePart () {
        mSpriteR.enabled = false;
        partName = string.Empty;
    }

    public void activatePart () {
        mSpriteR.enabled = true;
    }

    public void setPartName (string _name) {
        partName = _name;
        activatePart ();
    }
    
    public void applyOutfit () {
        if (partName == string.Empty) {
            deactivatePart ();
            return;
        }
        
        SpriteRenderer[] _spriteRendArray = GetComponents<SpriteRenderer>();
        Texture2D _tempTex = Resources.Load (partName, typeof (Texture2D)) as Texture2D;
        Sprite _oldSkin = mSkinSprite;

        for (int i = 0; i < _spriteRendArray.Length; i++) {
            try {
                // The pivot is centered at 32 pixels per unit. A failure here, such as a missing
                // texture or a renderer without a sprite, is logged, and that renderer keeps its
                // old sprite.
                _spriteRendArray [i].sprite = Sprite.Create (_tempTex, _spriteRendArray [i].sprite.rect, 
                                                             new Vector2 (0.5f, 0.5f), 32f);
                _spriteRendArray [i].sprite.name = _spriteRendArray[i].name + "_sprite";
                mSkinSprite = _spriteRendArray [i].sprite;
                _spriteRendArray [i].material.mainTexture = _tempTex;
                _spriteRendArray [i].material.shader = Shader.Find ("Sprites/Default");
            } catch (Exception _ex) {
                Debug.Log ("Skin error: " + _ex.Message);
            }
        }

        // mSkinSprite holds the last sprite created. The earlier one is destroyed so a sprite is
        // not left behind every frame.
        if (_oldSkin != null && _oldSkin != mSkinSprite) {
            Destroy (_oldSkin);
        }
    }

    public void setHit () {
        mRender.material.SetFloat ("_FlashAmount", 1f);
    }

    public void removeHit () {
        mRender.material.SetFloat ("_FlashAmount", 0f);
    }
}
