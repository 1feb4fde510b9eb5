/*
 * Skins a UI Image, and optionally its Button states, with the sprite for the current
 * GameManager.ThemeID, reapplying on enable and on each CheckTheme event. Sprites are found by
 * theme folder and GameObject name, PNG first then JPG, and per-theme positions come from
 * ThemePos.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ThemeCtrl : MonoBehaviour
{
    public bool needSetNativeSize = true;
    private Image Img;
    public Vector3[] ThemePos;

    public bool setBtnSprite = false;
    private Button Btn;

    private void Awake()
    {
        Img = GetComponent<Image>();
        Btn = GetComponent<Button>();
    }

    private void OnEnable()
    {
        Check();
        GameManager.CheckTheme += Check;
    }

    private void OnDisable()
    {
        GameManager.CheckTheme -= Check;
    }

    void Check()
    {
        var sp =
            SpriteManager.Load(string.Format("Theme{0}/{1}.png", GameManager.ThemeID, gameObject.name));
        if (sp == null)
        {
            sp = SpriteManager.Load(string.Format("Theme{0}/{1}.jpg", GameManager.ThemeID, gameObject.name));
        }

        Img.sprite = sp;
        if (GameManager.ThemeID == 0)
        {
            // For theme 0 the tint follows CurrentLevel split on underscores: a second part of 3
            // gives black, 2 or less gives white.
            string[] P_data = GameScene.CurrentLevel.Split('_');
            if (int.Parse(P_data[1]) > 2)
            {
                Img.color = Color.black;
            }
            else
            {
                Img.color = Color.white;
            }
        }
        else
        {
            Img.color = Color.white;
        }

        if (needSetNativeSize)
        {
            Img.SetNativeSize();
        }

        if (setBtnSprite)
        {
            var state = new SpriteState();
            state.disabledSprite = Img.sprite;
            state.highlightedSprite = Img.sprite;
            // The pressed sprite uses the same name with a 1 suffix, PNG only.
            state.pressedSprite = SpriteManager.Load(string.Format("Theme{0}/{1}.png", GameManager.ThemeID, gameObject.name + "1"));
            Btn.spriteState = state;

        }

        if (ThemePos.Length >= GameManager.ThemeID && GameManager.ThemeID != 0)
        {
            // ThemePos is indexed from theme 1, so ThemeID 2 uses ThemePos[1]; theme 0 keeps the
            // current position.
            transform.localPosition = ThemePos[GameManager.ThemeID - 1];
        }
    }
}
