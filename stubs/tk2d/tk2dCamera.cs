// Stand-in for the 2D Toolkit camera: the screen camera on its object and the screen's extents.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    // The live tk2dCamera, as the kit finds it.
    public static tk2dCamera Instance { get { return Object.FindObjectOfType<tk2dCamera>(); } }

    public Camera ScreenCamera { get { return GetComponent<Camera>(); } }

    public Rect ScreenExtents { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }
}
