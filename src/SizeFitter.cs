/*
 * At start, scales the object to ScreenHelper.size and, when flagged, nudges its anchored
 * position: right-flagged objects shift right, and either flag lowers the object 0.3 units when
 * ScreenHelper.isIphoneX is set.
 */
using UnityEngine;

public class SizeFitter : MonoBehaviour
{
    public bool specialRight;
    public bool specialLeft;

    void Start()
    {
        gameObject.transform.localScale = ScreenHelper.size;
        if (specialRight)
        {
            var rt = GetComponent<RectTransform>();
            // The shift is one minus the horizontal scale, e.g. a size.x of 0.8 moves it 0.2 units
            // right.
            rt.anchoredPosition3D += new Vector3(1, 0, 0) * (1 - ScreenHelper.size.x);

            if (ScreenHelper.isIphoneX)
            {
                rt.anchoredPosition3D += new Vector3(0, -0.3f, 0);
            }
        }

        if (specialLeft)
        {
            var rt = GetComponent<RectTransform>();
            if (ScreenHelper.isIphoneX)
            {
                rt.anchoredPosition3D += new Vector3(0, -0.3f, 0);
            }
        }
    }

    void Update()
    {
    }
}
