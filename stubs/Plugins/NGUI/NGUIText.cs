// Stand-in for NGUI's NGUIText: text helpers.
using System;
using System.Text;

public static class NGUIText
{
    // Removes NGUI's markup: colour tags [rrggbb] and [rrggbbaa], [-] and the style tags
    // [b] [i] [u] [s] [sub] [sup] and their closing forms, as NGUI would read them.
    public static string StripSymbols(string text)
    {
        if (text == null)
            return null;
        StringBuilder sb = new StringBuilder(text.Length);
        int i = 0;
        while (i < text.Length)
        {
            if (text[i] == '[')
            {
                int close = text.IndexOf(']', i + 1);
                if (close > i && IsSymbol(text.Substring(i + 1, close - i - 1)))
                {
                    i = close + 1;
                    continue;
                }
            }
            sb.Append(text[i]);
            i++;
        }
        return sb.ToString();
    }

    private static bool IsSymbol(string tag)
    {
        switch (tag)
        {
            case "-": case "b": case "/b": case "i": case "/i": case "u": case "/u":
            case "s": case "/s": case "sub": case "/sub": case "sup": case "/sup": case "/c": case "c":
                return true;
        }
        if (tag.Length != 6 && tag.Length != 8)
            return false;
        foreach (char c in tag)
            if (!Uri.IsHexDigit(c))
                return false;
        return true;
    }
}
