/*
 * Passes a double-click on this object to the RoomScale's double-click handler.
 */
using UnityEngine;

public class RoomDoubleClickFunc : MonoBehaviour {
    public RoomScale rs;

    void OnDoubleClick()
    {
        rs.DoubleClickEvent();
    }
}
