// Stand-in for the localization package: the texts of the current language are read from the
// project's own Languages/<code>.txt (KEY=text lines) beside the build output; it starts on EN.
using System;
using System.Collections.Generic;
using System.IO;

public static class Language
{
    private static string _currentLanguage;
    private static Dictionary<string, string> _texts;

    public static string CurrentLanguage()
    {
        if (_currentLanguage == null)
            SwitchLanguage("EN");
        return _currentLanguage;
    }

    public static void SwitchLanguage(string code)
    {
        _currentLanguage = code;
        _texts = new Dictionary<string, string>();
        string path = Path.Combine(AppContext.BaseDirectory, "Languages", code + ".txt");
        if (!File.Exists(path))
            return;
        foreach (string line in File.ReadAllLines(path))
        {
            int split = line.IndexOf('=');
            if (split > 0)
                _texts[line.Substring(0, split)] = line.Substring(split + 1);
        }
    }

    /// <summary>
    /// A key with no text in the current language comes back as it is.
    /// </summary>
    public static string Get(string key)
    {
        string text;
        CurrentLanguage();
        return _texts.TryGetValue(key, out text) ? text : key;
    }
}
