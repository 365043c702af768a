/*
 * Sets the attached camera's orthographic size every frame from the screen orientation. It uses 39
 * for either landscape orientation and 62 for portrait, and leaves the size unchanged for any
 * other orientation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class CameraController : MonoBehaviour
{
    void Awake()
    {
    }

    void Start()
    {
        Debug.Log(gameObject.GetComponent<Camera>().orthographicSize);
        Debug.Log(Screen.orientation);

    }

    void Update()
    {
        // Compares enum names as strings, so only these exact names match.
        if (Screen.orientation.ToString() == "LandscapeLeft" ||
            Screen.orientation.ToString() == "LandscapeRight"
        )
        {
            Debug.Log("Inside Landscape");
            gameObject.GetComponent<Camera>().orthographicSize = 39;
        }

        if (Screen.orientation.ToString() == "Portrait"
        )
        {
            Debug.Log("Inside Portrait");
            gameObject.GetComponent<Camera>().orthographicSize = 62;
        }
    }
}
