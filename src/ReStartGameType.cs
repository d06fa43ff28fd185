using UnityEngine;

/// <summary>
/// 编辑/继续 游戏
/// </summary>

public enum ReStartGameType
{
    /// <summary>
    /// 游戏文件不是最新的文件
    /// </summary>
    UpdateRes,

    /// <summary>
    /// 会话KEY失效
    /// </summary>
    SessionTimeout,

    /// <summary>
    /// 客户端增加功能
    /// </summary>
    UpdatePrograme,

    /// <summary>
    /// 没动
    /// </summary>
    None = 255,
};
