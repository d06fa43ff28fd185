/*
 * Shows or hides the child named "new" on each enable, following
 * GameRunTimeEnv.Instance.RoomHasNewItem. The null check covers the first OnEnable, which Unity
 * runs before Start has found the child.
 */
using UnityEngine;

public class RoomNewItemFlag : MonoBehaviour {
    private GameObject newItemFlag;

    void Start(){
        foreach (Transform item in transform) {
            if(item.name.CompareTo("new")==0){
                newItemFlag = item.gameObject;
            }
        }
    }

    void OnEnable(){
        if (newItemFlag) {
            newItemFlag.SetActive(GameRunTimeEnv.Instance.RoomHasNewItem);
        }
    }
}
