using UnityEngine;

// Always rotate the object to face the main camera.
public class Billboard : MonoBehaviour {
    // Unity runs this function once per frame.
    void Update () {
        // Looking at the camera's position points the object's forward axis at the camera.
        transform.LookAt(Camera.main.transform.position);
    }
}
