/*
 * Describes an item: id, rarity, name, description, skill item ids and counts, and sprite.
 */
using UnityEngine;

public struct SItem
{
    public int id;
    public bool isRare;
    public string name;
    public string desc;
    public int[] skill_item_id;
    public int[] skill_item_count;
    public SSpriteInfo spriteInfo;
}
