/*
 * Opens a platform-specific link when this UI element is clicked, using the Android or iOS URL
 * field; on any other platform, including the editor, a click does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class ClickOpenUrl : MonoBehaviour,IPointerClickHandler
{
    public string url_android;
    public string url_ios;

    public void OnPointerClick(PointerEventData eventData)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                Application.OpenURL(url_android);
                break;
            case RuntimePlatform.IPhonePlayer:
                Application.OpenURL(url_ios);
                break;
        }
    }
}
