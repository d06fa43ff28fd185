/*
 * Keeps this object in the shared RoomScale.SelectedItemList only while it is pressed; the
 * Contains checks prevent duplicate adds and removing entries that are not there.
 */
using UnityEngine;

public class Add2SelectItemList : MonoBehaviour {
    private GameObject mGO;

    void Awake() {
        mGO = gameObject;
    }

    void OnPress(bool isPressed) {
        if (isPressed && !RoomScale.SelectedItemList.Contains(mGO)) {
            RoomScale.SelectedItemList.Add(mGO);
        } else if (!isPressed && RoomScale.SelectedItemList.Contains(mGO)) {
            RoomScale.SelectedItemList.Remove(mGO);
        }
    }
}
