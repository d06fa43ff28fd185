/*
 * Destroys every active object tagged RoomNewFlag whenever this component or its object is
 * disabled.
 */
using UnityEngine;

public class ClearNewStar : MonoBehaviour {
    void OnDisable()
    {
        GameObject[] newflags = GameObject.FindGameObjectsWithTag("RoomNewFlag");
        foreach (GameObject go in newflags)
        {
            GameObject.Destroy(go);
        }
    }
}
