using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An item that unlocks at a level. It is hidden (CanvasGroup alpha 0, button off) until the
/// player's furthest level reaches unlockLevel. The first time that level is built, ItemTip
/// previews the item; with needFly a copy then flies to the item, which appears when it lands.
/// The item's keyWords pulse as answers of that level.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class ItemLimit : MonoBehaviour
{
    /// <summary>
    /// The level ("chapter_level") from which the item is shown and at which ItemTip opens.
    /// </summary>
    public string unlockLevel = "1_1";
    public string tipText;
    /// <summary>
    /// Scale of the preview in ItemTip.
    /// </summary>
    public float tipScale = 1;
    /// <summary>
    /// Whether the preview flies to the item when ItemTip closes; the item then stays hidden and
    /// the board stays masked until the copy lands.
    /// </summary>
    public bool needFly = true;
    /// <summary>
    /// Answers of unlockLevel that are marked as key words (compared ignoring case).
    /// </summary>
    public string[] keyWords;

    /// <summary>
    /// The tip opens after the level's answers have appeared.
    /// </summary>
    const float OpenDelay = 0.5f;

    static List<ItemLimit> List_Item = new List<ItemLimit>();

    bool waitFly;

    /// <summary>
    /// RequireComponent guarantees the CanvasGroup.
    /// </summary>
    CanvasGroup CG
    {
        get { return GetComponent<CanvasGroup>(); }
    }

    string ShownKey
    {
        get { return "ItemLimit" + unlockLevel + "_" + gameObject.name; }
    }

    /// <summary>
    /// Whether the furthest level reached ("MaxLevel") is at or past unlockLevel.
    /// </summary>
    bool IsUnlocked
    {
        get { return CompareLevel(PlayerPrefs.GetString("MaxLevel", "1_1"), unlockLevel) >= 0; }
    }

    /// <summary>
    /// The listener stays for the object's lifetime, so items on screens that are closed while a
    /// level builds still hear it; a disabled component (such as the preview copy) ignores it.
    /// </summary>
    void Awake()
    {
        GameScene.itemOpenAction += OnItemOpen;
        List_Item.Add(this);
    }

    void OnDestroy()
    {
        GameScene.itemOpenAction -= OnItemOpen;
        List_Item.Remove(this);
    }

    /// <summary>
    /// ItemTipScene reactivates the item before and after the flying copy lands; after landing
    /// it has already set the alpha to 1, which ends the wait.
    /// </summary>
    void OnEnable()
    {
        if (waitFly && CG.alpha >= 1)
        {
            waitFly = false;
        }
        Refresh();
    }

    /// <summary>
    /// Raised at the start of GameScene.Build, before the new level is saved, so the check runs
    /// a little later on the game screen.
    /// </summary>
    void OnItemOpen()
    {
        if (!enabled)
        {
            return;
        }
        if (!GameScene.instance.gameObject.activeInHierarchy)
        {
            Refresh();
            return;
        }
        GameScene.instance.StartCoroutine(MyFunction.DelayDo(CheckOpen, OpenDelay));
    }

    void CheckOpen()
    {
        // Skipped if the item was disabled meanwhile.
        if (!enabled)
        {
            return;
        }
        if (!DailyScene.Bo_DailyChallenge && GameScene.CurrentLevel == unlockLevel
            && !PlayerPrefs.HasKey(ShownKey))
        {
            PlayerPrefs.SetInt(ShownKey, 1);
            OpenTip();
        }
        else
        {
            Refresh();
        }
    }

    void OpenTip()
    {
        // Hidden before the preview copy is made; SetInfo makes the copy itself visible.
        waitFly = needFly;
        Refresh();
        ItemTipScene.ins.SetInfo(tipText, tipScale, gameObject, CG, needFly);
        if (needFly)
        {
            // ItemTipScene hides the mask again when the copy has landed.
            GameScene.instance.gameMask.SetActive(true);
        }
        SceneManager.instance.OpenScene(SceneManager.SceneName.ItemTip);
    }

    void Refresh()
    {
        bool _show = IsUnlocked && !waitFly;
        CG.alpha = _show ? 1 : 0;
        Button _btn = GetComponent<Button>();
        if (_btn != null)
        {
            _btn.interactable = _show;
        }
    }

    /// <summary>
    /// Whether word is a key word of an item that unlocks at the level being played (never in
    /// the daily challenge).
    /// </summary>
    public static bool CheckisKeyWord(string word)
    {
        if (DailyScene.Bo_DailyChallenge)
        {
            return false;
        }
        string _level = GameScene.CurrentLevel;
        foreach (ItemLimit _item in List_Item)
        {
            if (!_item.enabled || _item.keyWords == null || _item.unlockLevel != _level)
            {
                continue;
            }
            foreach (string _key in _item.keyWords)
            {
                if (string.Equals(_key, word, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Orders level ids "chapter_level" by chapter, then level: negative when a comes first.
    /// </summary>
    static int CompareLevel(string a, string b)
    {
        int _ca, _la, _cb, _lb;
        ParseLevel(a, out _ca, out _la);
        ParseLevel(b, out _cb, out _lb);
        if (_ca != _cb)
        {
            return _ca.CompareTo(_cb);
        }
        return _la.CompareTo(_lb);
    }

    static void ParseLevel(string id, out int chapter, out int level)
    {
        level = 0;
        string[] _parts = id.Split('_');
        int.TryParse(_parts[0], out chapter);
        if (_parts.Length > 1)
        {
            int.TryParse(_parts[1], out level);
        }
    }
}
