/*
 * A Dictionary that also keeps its keys in a List in insertion order. Add, Remove, the indexer
 * setter and Clear update both the list and the dictionary, and ContainsKey checks the list; these
 * hiding members apply only when called through this type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DictionaryEx<TKey, TValue> : Dictionary<TKey, TValue>
{
    public List<TKey> mList = new List<TKey>();

    public void Add(TKey tkey, TValue tvalue)
    {
        mList.Add(tkey);
        base.Add(tkey, tvalue);
    }

    public bool Remove(TKey tkey)
    {
        mList.Remove(tkey);
        return base.Remove(tkey);
    }

    public new TValue this[TKey tkey]
    {
        get { return base[tkey]; }
        set
        {
            // A missing key goes through Add, so it is also appended to mList.
            if (ContainsKey(tkey))
            {
                base[tkey] = value;
            }
            else
            {
                Add(tkey, value);
            }
        }
    }

    public new bool ContainsKey(TKey tkey)
    {
        // This is a linear search over mList rather than the hash lookup.
        return mList.Contains(tkey);
    }

    public new void Clear()
    {
        mList.Clear();
        base.Clear();
    }
}
