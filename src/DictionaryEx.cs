/*
 * Dictionary that also records its keys in insertion order in mList. Add, Remove, Clear and the
 * indexer keep the list in step, but they hide the base members with new, so only calls made
 * through a DictionaryEx reference update mList.
 */
using System.Collections.Generic;

public class DictionaryEx<TKey, TValue> : Dictionary<TKey, TValue>
{
    public List<TKey> mList = new List<TKey>();

    public DictionaryEx() : base() { }

    public void Add(TKey tkey, TValue tvalue)
    {
        base.Add(tkey, tvalue);
        mList.Add(tkey);
    }

    public bool Remove(TKey tkey)
    {
        mList.Remove(tkey);
        return base.Remove(tkey);
    }

    public new TValue this[TKey tkey]
    {
        get
        {
            return base[tkey];
        }

        set
        {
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
        // Searches the key list, so the time grows with the number of keys.
        return mList.Contains(tkey);
    }

    public new void Clear()
    {
        mList.Clear();
        base.Clear();
    }
}
