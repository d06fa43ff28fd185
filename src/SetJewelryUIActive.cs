/*
 * Clicking sets JewelBoxScale.IsActive to true; SetDisactive sets it back to false.
 */
using UnityEngine;

public class SetJewelryUIActive : MonoBehaviour
{
    private void OnClick()
    {
        JewelBoxScale.IsActive = true;
    }

    public void SetDisactive()
    {
        JewelBoxScale.IsActive = false;
    }
}
