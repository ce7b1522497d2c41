/*
 * Pairs a text string with a world position and a vertical offset that starts at zero.
 */
using System;
using UnityEngine;
using Boo.Lang;
[Serializable]
internal sealed class TextRecord
{
	 public Vector3 worldPos;

	 public string text;

	 public int VerticalOffset;

	public TextRecord (Vector3 worldPos, string text)
	{
		this.worldPos = worldPos;
		this.text = text;
		VerticalOffset = 0;
	}
}
