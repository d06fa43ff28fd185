/*
 * Names a sprite by its atlas and its sprite name within that atlas.
 */
using UnityEngine;

public struct SSpriteInfo
{
    public string atlasName;
    public string spriteName;
}
