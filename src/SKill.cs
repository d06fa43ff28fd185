/*
 * Describes a skill: id, type, name, description, level, upgrade cost and added time.
 */
using UnityEngine;

public struct SKill
{
    public int id;
    public int type;
    public string name;
    public string desc;
    public int level;
    public int upgrade_consume_fever;
    public int addTime;
}
