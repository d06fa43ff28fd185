using UnityEngine;

/// <summary>
/// Objects of the scene looked up by name, including inactive ones that GameObject.Find cannot
/// reach.
/// </summary>
public class SceneGOList : MonoBehaviour
{
    public static SceneGOList Instance;

    public GameObject[] SceneGOs;

    void Awake()
    {
        Instance = this;
    }

    public GameObject GetSceneGO(string name)
    {
        for (int i = 0; i < SceneGOs.Length; i++)
        {
            if (SceneGOs[i].name == name)
            {
                return SceneGOs[i];
            }
        }
        Debug.LogError("SceneGOList : no object " + name);
        return null;
    }
}
