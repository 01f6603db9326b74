/*
 * Holds a song's id and name as set at construction; ToString prints them as "mid:…, mname:…".
 */
using UnityEngine;

/// <summary>
/// 歌曲
/// </summary>
public class Music
{
    public Music(string mid, string mname)
    {
        Mid = mid;
        Mname = mname;
    }

    public string Mid { get; set; }

    public string Mname { get; set; }

    public override string ToString()
    {
        return $"mid:{Mid}, mname:{Mname}";
    }
}
