using UnityEngine;


public class CameraMovement : MonoBehaviour
{

    public Transform follow;
    Camera cam;


    // Use this for initialization
    void Start()
    {
        cam = GetComponent<Camera>();

    }

    // Update is called once per frame
    void Update()
    { 
        // Keeps 100 screen pixels per world unit: a 1080 px tall screen gives size 5.4.
        cam.orthographicSize = (Screen.height / 100f)/2f;
        if (follow)
        {
            // Moves a tenth of the way each frame to the target, offset slightly up and -10 in z.
            transform.position = Vector3.Lerp(transform.position, follow.position + new Vector3(0, 0.08f, -10), 0.1f);
        }
    }

}//class CameraMovement
