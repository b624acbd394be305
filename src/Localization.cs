using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Looks up display text by key from Localization.txt under the streaming assets path, reading the
/// file once on first use.
/// </summary>
public static class Localization
{
    private static Dictionary<string, string> _texts;

    public static string Get(string key)
    {
        if (_texts == null)
        {
            // Each line splits at its first '=', so "a=b=c" maps a to "b=c"; lines without '=' are
            // dropped, and a duplicate key makes ToDictionary throw, leaving _texts null.
            _texts = File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "Localization.txt"))
                .Select(line => line.Split(new[] { '=' }, 2))
                .Where(pair => pair.Length == 2)
                .ToDictionary(pair => pair[0], pair => pair[1]);
        }

        string text;
        // An unknown key is returned unchanged.
        return _texts.TryGetValue(key, out text) ? text : key;
    }
}
