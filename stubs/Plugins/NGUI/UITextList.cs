// Stand-in for NGUI's UITextList: a scrolling list of paragraphs (a chat window), keeping the
// latest paragraphHistory entries.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
    public UILabel textLabel;
    public int paragraphHistory = 50;

    private readonly List<string> mParagraphs = new List<string>();

    public void Add(string text)
    {
        mParagraphs.Add(text ?? "");
        while (mParagraphs.Count > paragraphHistory && mParagraphs.Count > 0)
            mParagraphs.RemoveAt(0);
        Rebuild();
    }

    public void Clear()
    {
        mParagraphs.Clear();
        Rebuild();
    }

    private void Rebuild()
    {
        if (textLabel != null)
            textLabel.text = string.Join("\n", mParagraphs);
    }
}
