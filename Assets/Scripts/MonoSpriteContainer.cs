/*
 * Sprite list that ShowGameResult indexes by result type minus one.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MonoSpriteContainer : MonoBehaviour
{
    public Sprite[] sprites;
}
