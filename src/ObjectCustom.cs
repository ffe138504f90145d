/*
 * Serializable Inspector record pairing a GameObject with a transform property, a direction and a
 * multiplier held between -10 and 10 by the Inspector slider.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectCustom
{
    public GameObject MainObject;
    public TransformProperty transformPropery;
    public Direction direction;
    [Range(-10f, 10f)]
    public float Multiply;
}
