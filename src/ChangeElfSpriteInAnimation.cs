using UnityEngine;

/// <summary>
/// 給倒數動畫呼叫 配合GameHook 的Enum
/// </summary>
public class ChangeElfSpriteInAnimation : MonoBehaviour
{
    public GameHook Elf;

    /// <summary>
    /// The enum value is passed on as the elf sprite index.
    /// </summary>
    public void ChangeSprite(GameHook.elf_sprite_state index)
    {
        Elf.SetElfSprite((int)index);
    }
}
