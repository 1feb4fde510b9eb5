using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The A/B config of one ad placement (T: RewardVideoAbt, InsertAbt or BannerAbt), read from the
/// ad SDK's config under its id, e.g. {"maxTimes": 5}. A value the config does not give keeps its
/// default. Shows are counted per day under id + "count" ("freeCoin_videocount"), which
/// GameManager.NewDay deletes.
/// </summary>
public abstract class HolaAbtConfig<T> where T : HolaAbtConfig<T>, new()
{
    static readonly Dictionary<string, T> configs = new Dictionary<string, T>();

    protected string id;
    readonly Dictionary<string, string> values = new Dictionary<string, string>();
    string text;
    bool applied;

    /// <summary>
    /// One config per id. The SDK's config arrives after start, so every Get reads it again.
    /// </summary>
    public static T Get(string key)
    {
        T config;
        if (!configs.TryGetValue(key, out config))
        {
            config = new T();
            config.id = key;
            configs.Add(key, config);
        }
        config.Refresh();
        return config;
    }

    /// <summary>
    /// Sets the fields from the config values (Int, Bool) with their defaults.
    /// </summary>
    protected abstract void Apply();

    protected int Int(string name, int fallback)
    {
        string value;
        double number;
        if (values.TryGetValue(name, out value) && double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            return (int)number;
        }
        return fallback;
    }

    protected bool Bool(string name, bool fallback)
    {
        string value;
        if (values.TryGetValue(name, out value))
        {
            return value == "true" || value == "1";
        }
        return fallback;
    }

    protected int ShownToday
    {
        get
        {
            return PlayerPrefs.GetInt(id + "count", 0);
        }
    }

    protected void CountShow()
    {
        PlayerPrefs.SetInt(id + "count", ShownToday + 1);
    }

    /// <summary>
    /// The tip goes to whichever of the game or home screen is open, as the video screens do.
    /// </summary>
    protected static void ShowTip(string tip)
    {
        if (GameScene.instance != null && GameScene.instance.gameObject.activeSelf)
        {
            GameScene.instance.ShowTip(tip);
        }
        else if (HomeScene.instance != null && HomeScene.instance.gameObject.activeSelf)
        {
            HomeScene.instance.ShowTip(tip);
        }
        else
        {
            Debug.Log(tip);
        }
    }

    void Refresh()
    {
        string current = TJAvidly.GetAbtConfig(id);
        if (applied && current == text)
        {
            return;
        }
        text = current;
        values.Clear();
        if (!string.IsNullOrEmpty(text))
        {
            try
            {
                using (JsonDocument json = JsonDocument.Parse(text))
                {
                    if (json.RootElement.ValueKind == JsonValueKind.Object)
                    {
                        foreach (JsonProperty property in json.RootElement.EnumerateObject())
                        {
                            JsonElement value = property.Value;
                            values[property.Name] = value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
                        }
                    }
                }
            }
            catch (JsonException e)
            {
                Debug.LogWarning("HolaAbtConfig " + id + " unreadable, defaults kept: " + e.Message);
            }
        }
        Apply();
        applied = true;
    }
}
