/*
 * Describes a game scene span from startPos to endPos, with item ids and rates, count and speed
 * bounds, move types and rank settings.
 */
using UnityEngine;

public struct SGameScene
{
    public float startPos;
    public float endPos;
    public int[] itemid;
    public float[] itemrate;
    public int numMin;
    public int numMax;
    public float rate;
    public MGItemMoveType[] moveType;
    public float[] moveTypeRate;
    public MGItemRankType rankType;
    public MGItemRankPos rankPos;
    public float speedMin;
    public float speedMax;
}
