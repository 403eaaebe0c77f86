/*
 * Turns the camera on the root-level UnitCamera object on or off, and does nothing if none exists.
 */
using UnityEngine;

public class ShopPopupOpener : MonoBehaviour
{
    public void SetUniCameraActive(bool active)
    {
        GameObject unitCamera = GameObject.Find("/UnitCamera");
        if (null == unitCamera)
        {
            return;
        }

        unitCamera.GetComponent<Camera>().enabled = active;
    }
}
