/*
 * Swaps the Image sprite for the current theme and places the object from one of two per-theme
 * tables, chosen by whether an ad banner is showing. Banner show and remove callbacks, subscribed
 * in Awake, switch the active table and rerun Check, as do enable and each CheckTheme event.
 */
using UnityEngine;
using UnityEngine.UI;
using Polymer;

public class ThemeCtrlWithBanner : MonoBehaviour
{
    private Image Img;
    public Vector3[] ThemePos;
    public Vector3[] ThemePosHasBanner;

    Vector3[] current;

    public bool setBtnSprite = false;
    private Button Btn;

    private void Awake()
    {
        Img = GetComponent<Image>();
        Btn = GetComponent<Button>();

        current = ThemePos;
        
        Debug.Log("Awake");

        PolyADSDK.AvidlyBannerDidShowCallback += (placeId, msg) => {
            current = ThemePosHasBanner;
            Check();
        };
        PolyADSDK.AvidlyBannerDidRemoveCallback += (placeId, msg) => {
            current = ThemePos;
            Check();
        };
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
        
        // A missing sprite or Image leaves the current sprite untouched instead of clearing it.
        if (Img != null && sp != null)
        {
            Img.sprite = sp;
            Img.SetNativeSize();
        }

        // Entries are indexed by theme ID minus one; theme 0 or a too-short table leaves the
        // position unchanged.
        if (GameManager.ThemeID != 0 && current!=null 
            && current.Length >= GameManager.ThemeID)
        {
            ((RectTransform)transform).anchoredPosition3D = current[GameManager.ThemeID - 1];
        }
    }
}
