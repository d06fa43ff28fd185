using UnityEngine;

/// <summary>
/// The prefabs a scene builds objects from at run time, looked up by name. Scripts fetch them in
/// their own Awake, so this object comes first in the scene.
/// </summary>
public class ScenePrefabList : MonoBehaviour
{
    public static ScenePrefabList Instance;

    public GameObject[] Prefabs;

    void Awake()
    {
        Instance = this;
    }

    public GameObject GetSceneGOPrefab(string name)
    {
        for (int i = 0; i < Prefabs.Length; i++)
        {
            if (Prefabs[i].name == name)
            {
                return Prefabs[i];
            }
        }
        Debug.LogError("ScenePrefabList : no prefab " + name);
        return null;
    }
}
