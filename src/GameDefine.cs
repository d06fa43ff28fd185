/*
 * Holds game-wide tuning values as public static fields, several computed from fields above them.
 * C# runs static initializers in textual order, so a field that reads another must stay below it,
 * or it reads 0. For example, the upward item speed is -1218 × 1.5 = -1827. The maximum scene
 * length is 1000 × 174 + 2272 = 176272.
 */
using UnityEngine;
using System;

public class GameDefine {
    #region 游戏功能宏

    #region 游戏版本
    public static short GameVersion = 2;
    #endregion

    #region 渠道
    public static byte CHANNEL_ID = 1;               //渠道ID
    #endregion

    #region 资源包版本
    public static int ResVersion = 1;
    #endregion
    #endregion

    #region 全局参数设置
    //网路地址
    public static string NET_ADDRESS = "http://game.example/";

    //Center 下载地址
    public static string DOWNLOAD_SERVER_PATH = "http://download.game.example";

    /*-------------------坐标转换--------------------*/
    //度到弧度的系数
    public static float ANGLE_DEG2RAD = Mathf.PI / 180.0f;

    //弧度到度的系数
    public static float ANGLE_RAD2DEG = 1.0f / ANGLE_DEG2RAD;

    //摄像机宽度,使用UGUI之后,宽度为1280
    public static float CAMERA_WIDTH = 1280;

    //摄像机高度
    public static float CAMERA_HEIGHT = 2272;

    /// <summary>
    /// Half of the camera size: 640 wide, and 1136 high on the next field.
    /// </summary>
    public static float CAMERA_HALF_WIDTH = CAMERA_WIDTH / 2.0f;

    //一半的屏幕高度
    public static float CAMERA_HALF_HEIGHT = CAMERA_HEIGHT / 2.0f;
    #endregion

    /**————————游戏中设置——————————**/
    //游戏内掉落位置
    public static float GAME_DIVING_START_Y = CAMERA_HEIGHT;

    //游戏开始掉落位置
    public static float GAME_START_START_Y = 200;

    //物品下滑速度
    public static float GAME_ITEM_LAYER_SPEED_NORMAL_DOWN = 1218;

    //物品上滑速度
    public static float GAME_ITEM_LAYER_SPEED_NORMAL_UP = -GAME_ITEM_LAYER_SPEED_NORMAL_DOWN*1.5f;

    //游戏中场景随y轴的长度单位
    public static float GAME_SCENE_LENGTH_FACTOR_Y = 174f;

    //游戏最大的长度
    public static float GAME_SCENE_MAX_LENGTH = 1000*GAME_SCENE_LENGTH_FACTOR_Y+GAME_DIVING_START_Y;

    //飞行相关
    public static float GAME_FLYING_ITEM_MIN = 4.0f;
    public static float GAME_FLYING_ITEM_MAX = 10.0f;

    //背景下滑速度
    public static float GAME_BG_LAYER_SPEED_NORMAL_DOWN = GAME_ITEM_LAYER_SPEED_NORMAL_DOWN / 4.0f;

    //背景上滑速度
    public static float GAME_BG_LAYER_SPEED_NORMAL_UP = GAME_ITEM_LAYER_SPEED_NORMAL_UP / 4.0f;

    /// <summary>
    /// The second background layer divides the item speeds by 3.5 instead of 4: 348 down and -522
    /// up, against 304.5 and -456.75 for the first layer.
    /// </summary>
    public static float GAME_BG_LAYER2_SPEED_NORMAL_DOWN = GAME_ITEM_LAYER_SPEED_NORMAL_DOWN / 3.5f;

    //背景上滑速度
    public static float GAME_BG_LAYER2_SPEED_NORMAL_UP = GAME_ITEM_LAYER_SPEED_NORMAL_UP / 3.5f;

    public static float GAME_SPRINT_FACTOR = 1.2f;
    #region 服务器

    #region 服务器通讯常量
    //无效的时间,被赋值成0001年1月1日
    public static DateTime DT_ZERO = DateTime.MinValue;

    //基准时间,被赋值成1970年1月1日
    public static DateTime DT_1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    //大力丸药效回复时间(单位:分钟)
    public static int DT_LIFE_RECOVER_MIN = 10;

    /// <summary>
    /// Holds a duration as a DateTime: DateTime.MinValue plus 10 minutes. Only its offset from
    /// MinValue carries meaning.
    /// </summary>
    public static DateTime DT_LIFE_RECOVER = DateTime.MinValue.AddMinutes(DT_LIFE_RECOVER_MIN);
    #endregion
    #endregion

    #region 技能开始时候需要的fever点数
    public static int Fever2SkillPoint = 2000;
    #endregion
    #region Fever等级紫蓝绿分类

    //结算界面附加buff
    public static string[] MiniGameResultBuffItemName = new string[] {
        "1_Food(Clone)" ,
        "2_Food(Clone)",
        "3_Food(Clone)",
        "4_Food(Clone)",
        "5_Food(Clone)",
        "6_Food(Clone)",
        "7_Food(Clone)",
        "8_Food(Clone)",
        "9_Food(Clone)",
        "10_Food(Clone)",
        "11_Food(Clone)",
        "12_Food(Clone)",
        "13_Food(Clone)",
        "14_Food(Clone)",
        "15_Food(Clone)",
        "16_Food(Clone)",
        "17_Food(Clone)",
        "18_Food(Clone)",
        "19_Food(Clone)",
        "20_Food(Clone)",
        "21_Food(Clone)"
    };

    /// <summary>
    /// Parallel to MiniGameResultBuffItemName by index, with 21 entries each. The first 14 entries
    /// are 0.01 and the last seven are 0.02. The names end in "(Clone)", the suffix Unity adds to
    /// instantiated copies.
    /// </summary>
    public static float[] MiniGameResultBuffItemValue = new float[] {
        0.01f,
	    0.01f,
	    0.01f,
	    0.01f,
	    0.01f,
	    0.01f,
	    0.01f,
	    0.01f,
	    0.01f,
	    0.01f,
	    0.01f,
	    0.01f,
	    0.01f,
	    0.01f,
	    0.02f,
	    0.02f,
	    0.02f,
	    0.02f,
	    0.02f,
	    0.02f,
	    0.02f
    };

    /// <summary>
    /// Has three entries, so any index into it must be 0 to 2.
    /// </summary>
    public static float[] ITEM_FEVER_LV_FACTOR = new float[] { 2, 1.5f, 1 };
    #endregion
    #region 取名
    public static int ReNameMaxLength = 5;
    #endregion

    #region 字典
    /// <summary>
    /// These two are const, fixed at compile time, while the other fields here are mutable statics.
    /// </summary>
    public const int WIN_TYPE_RETRY_CANCEL = 0;
    public const int WIN_TYPE_RETRY = 1;
    #endregion
}
