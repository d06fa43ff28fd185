using UnityEngine;

/// <summary>
/// Scales this object, and with it its children, from the 1280 pixel wide layout to the camera's
/// width. Scripts read the scale from its transform.
/// </summary>
public class StretchChildScale : MonoBehaviour
{
    public Camera mCam;

    void Start()
    {
        float scale = mCam.pixelWidth / 1280f;
        transform.localScale = new Vector3(scale, scale, 1f);
    }
}
