/*
 * Maps a pair of keys to a value through nested dictionaries; the hiding indexer adds an empty
 * inner dictionary on first read, while ContainsKey(key1, key2) checks both levels without adding
 * anything.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
	public new Dictionary<T2, T3> this [T1 key] {
		get {
			if (!base.ContainsKey(key))
				base.Add(key, new Dictionary<T2, T3>());
            Dictionary<T2, T3> _value;
            base.TryGetValue(key, out _value);
			return _value;
		}
	}
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> _value;
        base.TryGetValue(key1, out _value);
        if (_value == null)
        {
            return false;
        }
        else
        {
            return _value.ContainsKey(key2);
        }
    }
}
