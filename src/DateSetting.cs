using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets one coordinate of a transform, or the alpha of an image, and keeps the other values.
/// The methods are extensions, so both DateSetting.SetLocalPositionY(t, y) and
/// t.SetLocalPositionY(y) work.
/// </summary>
public static class DateSetting
{
    public static void SetImageA(this Image image, float a)
    {
        Color _c = image.color;
        _c.a = a;
        image.color = _c;
    }

    public static void SetPositionX(this Transform t, float x)
    {
        Vector3 _v = t.position;
        _v.x = x;
        t.position = _v;
    }

    public static void SetPositionZ(this Transform t, float z)
    {
        Vector3 _v = t.position;
        _v.z = z;
        t.position = _v;
    }

    public static void SetLocalPositionX(this Transform t, float x)
    {
        Vector3 _v = t.localPosition;
        _v.x = x;
        t.localPosition = _v;
    }

    public static void SetLocalPositionY(this Transform t, float y)
    {
        Vector3 _v = t.localPosition;
        _v.y = y;
        t.localPosition = _v;
    }

    public static void SetLocalPositionZ(this Transform t, float z)
    {
        Vector3 _v = t.localPosition;
        _v.z = z;
        t.localPosition = _v;
    }

    public static void SetLocalEulerAnglesZ(this Transform t, float z)
    {
        Vector3 _v = t.localEulerAngles;
        _v.z = z;
        t.localEulerAngles = _v;
    }
}
