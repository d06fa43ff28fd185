/*
 * Shows or hides this object's sprite through a static call forwarded to the last-started
 * instance, choosing its image by GameHook.ElfLV.
 */
using UnityEngine;

public  class StartBeforeStateHead :MonoBehaviour
{
    private static StartBeforeStateHead mInstance;

    private MiniGameData mgd;
    private UISprite mSprite;

    static string[] elf_sprite_name = {"lv0_x_1", "lv1_x_1", "lv2_x_1", "lv3_x_1", "lv5_x_1"};
    // Use this for initialization
    void Start()
    {
        mgd = MiniGameData.Instance;
        mSprite = GetComponent<UISprite>();
        mInstance = this;
    }

    protected void setDisplay(bool b)
    {
        mSprite.enabled = b;
        // ElfLV must lie in 0..4, the five indexes of elf_sprite_name.
        mSprite.spriteName = elf_sprite_name[GameHook.ElfLV];
    }


    static public void SetDisplay(bool b)
    {
        if (mInstance != null)
        {
            mInstance.setDisplay(b);
        }
    }


}
