/*
 * Holds one player's saved game data: login count and last login date, score and currency totals,
 * and per-item state as an SAItem array.
 */
using System;
using UnityEngine;

public struct PlayerGameData
{
    public bool isMine;
    public int LoginCount;
    public  int LoginPrizeIndex;
    public DateTime LastLoginDate;

    public int id;
    public string name;
    public int fever; // 当前积分(区间杯子内影响分数, 游戏内吃物品影响分数)
    public int maxGameScore; // 游戏最高分数(杯子元素)
    public int points;
    public int money;
    public int feverRemain;
    public SAItem[] itemsState;
}
