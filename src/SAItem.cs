/*
 * Holds one owned item's state, with skill ids, levels and values kept in separate arrays.
 */
using UnityEngine;

public struct SAItem
{
    public int id;
    public bool isNew;
    public bool exist;
    public int num;
    public int[] skillId;
    public byte[] skilllv;
    public double[] skillValue;
}
