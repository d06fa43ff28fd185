using UnityEngine;

public class CloudRotate : MonoBehaviour
{

    public float rotateSpeed;
    Transform mTrans;

    void Awake()
    {
        mTrans = this.gameObject.transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Degrees per second around z, independent of frame rate.
        mTrans.Rotate(0f, 0f, rotateSpeed * Time.deltaTime);
    }
}
