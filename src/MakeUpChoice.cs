/*
 * One make-up option: its colour, art, lock state and unlock price.
 */
using System;
using UnityEngine;

[Serializable]
public class MakeUpChoice
{
    public Color color;
    public Sprite icon;
    public Texture texture;
    public bool Locked;
    public LockType lockType;
    public int price;
}
