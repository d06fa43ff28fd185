/*
 * Describes one game item by id, score, prefab name and life.
 */
using UnityEngine;

public struct SGameItem
{
    public int id;
    public int score;
    public string prefabName;
    public int life;
}
