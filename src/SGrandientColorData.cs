/*
 * Gives one gradient stop: a start position and the color at it.
 */
using UnityEngine;

public struct SGrandientColorData
{
    public float startPos;
    public Color color;
}
