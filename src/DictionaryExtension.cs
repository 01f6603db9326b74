/*
 * Adds a dictionary lookup that returns the stored value, or the value type's default when the key
 * is missing.
 */
using System.Collections.Generic;

public static class DictionaryExtension
{
    /// <summary>
    /// 扩展方法 - 泛型
    /// </summary>
    public static Tvalue TryGet<Tkey, Tvalue>(this Dictionary<Tkey, Tvalue> dict, Tkey key)
    {
        Tvalue b;
        dict.TryGetValue(key, out b);
        return b;
    }
}
