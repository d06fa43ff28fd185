using UnityEngine;

/// <summary>
/// 免费获取积分互动广告1:万普，2:贝聊
/// </summary>
public enum FreeOfferWallChannel
{
    /// <summary>
    /// Explicit value 1; MobiSage follows as 2.
    /// </summary>
    Wanpu = 1,
    MobiSage,
}
