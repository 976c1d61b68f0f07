using UnityEngine;

public class test000 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Shows the graphics device vendor on this object's TextMesh; needs a TextMesh on the same
        // object.
        this.GetComponent<TextMesh>().text = SystemInfo.graphicsDeviceVendor;
    }
}
