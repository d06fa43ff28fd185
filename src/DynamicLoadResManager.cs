/*
 * Keeps a shared list of loaded GameObjects that static methods add to, find by name and destroy
 * in bulk, all through the instance captured in Awake, so one component must wake before any
 * static call.
 */
using UnityEngine;
using System.Collections;

//动态加载资源管理类，单例模式
public class DynamicLoadResManager : MonoBehaviour
{
    private static DynamicLoadResManager mInstance;

    ArrayList mRes = new ArrayList();//所有已经加载资源的列表
    void Awake()
    {
        // Only the first instance to wake is kept; later ones leave the shared list untouched.
        if (mInstance == null)
            mInstance = this;
    }

    /// <summary>
    /// 添加已加载的资源
    /// </summary>
    /// <param name="go">资源对象</param>
    public static void AddRes(GameObject go)
    {
        mInstance.mRes.Add(go);
    }

    /// <summary>
    /// 获得已加载过的资源
    /// </summary>
    public static GameObject GetRes(string name)
    {
        for (int i = 0; i < mInstance.mRes.Count; ++i)
        {
            if (((GameObject)mInstance.mRes[i]).name.CompareTo(name) == 0) //找到资源
            {
                return (GameObject)mInstance.mRes[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 清空场景资源列表
    /// </summary>
    public static void ClearRes()
    {
        for (int i = 0; i < mInstance.mRes.Count; ++i)
        {
            // Passing true lets DestroyImmediate destroy asset objects as well as scene instances.
            UnityEngine.Object.DestroyImmediate((GameObject)mInstance.mRes[i], true);
        }

        mInstance.mRes.Clear();
    }
}
