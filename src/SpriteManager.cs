using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads sprites from Resources by file path ("Theme1/Letters/a.png") and keeps them, so each
/// picture is loaded once.
/// </summary>
public static class SpriteManager
{
    static Dictionary<string, Sprite> Dic_Sprite = new Dictionary<string, Sprite>();

    /// <summary>
    /// The extension is dropped for Resources.Load. A missing sprite returns null (and is not
    /// kept), so callers can try another extension.
    /// </summary>
    public static Sprite Load(string path)
    {
        Sprite _sp;
        if (Dic_Sprite.TryGetValue(path, out _sp))
        {
            return _sp;
        }
        string _resPath = path;
        int _dot = path.LastIndexOf('.');
        if (_dot > path.LastIndexOf('/'))
        {
            _resPath = path.Substring(0, _dot);
        }
        _sp = Resources.Load<Sprite>(_resPath);
        if (_sp != null)
        {
            Dic_Sprite[path] = _sp;
        }
        return _sp;
    }
}
