/*
 * When clicked, calls ReadMessage on the linked message detail view.
 */
using UnityEngine;

public class MessageDetailSendReadMessage : MonoBehaviour {

    public DisplayMessageDetail dmd;
    void OnClick()
    {
        dmd.ReadMessage();
    }
}
