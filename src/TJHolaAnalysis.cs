using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The analytics service behind TJGA: every plain event and every T0x record, with its fields.
/// </summary>
public static class TJHolaAnalysis
{
    /// <summary>
    /// The id analytics knows this install by: the device id, as TJGA.PlayerId.
    /// </summary>
    public static string GetOpenId
    {
        get
        {
            return SystemInfo.deviceUniqueIdentifier;
        }
    }

    public static void Count(string id)
    {
        Debug.Log("TJHolaAnalysis Count = " + id);
    }

    /// <summary>
    /// Logs the record as "T0G: U=... M=0 G=Level 1_1 ...", fields in the order they were added.
    /// </summary>
    public static void Log(string id, Dictionary<string, object> data)
    {
        StringBuilder line = new StringBuilder("TJHolaAnalysis Log = " + id + ":");
        if (data != null)
        {
            foreach (KeyValuePair<string, object> field in data)
            {
                line.Append(' ').Append(field.Key).Append('=').Append(field.Value);
            }
        }
        Debug.Log(line.ToString());
    }

    public static void Log(string id, string value)
    {
        Debug.Log("TJHolaAnalysis Log = " + id + ": " + value);
    }
}
