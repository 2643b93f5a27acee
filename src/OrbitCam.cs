using UnityEngine;

/// <summary>
/// Level camera. Two fingers turn it around the target, a one-finger vertical drag that starts in
/// the band at the left edge of the screen zooms out and in, and at level end Models sets
/// testFinishDistance to move it to finishDistance.
/// </summary>
public class OrbitCam : MonoBehaviour
{
    public Transform target;
    public float distance = 10f;
    public float minDistance = 2f;
    public float maxDistance = 20f;
    public float finishDistance = 15f;
    public static bool testFinishDistance;

    float yaw;
    float pitch;
    bool zooming;

    void Start()
    {
        yaw = transform.rotation.eulerAngles.y;
        pitch = transform.rotation.eulerAngles.x;
        if (pitch > 180f) pitch -= 360f;
    }

    void LateUpdate()
    {
        if (Input.touchCount == 2)
        {
            // Both fingers move together: the mean drag turns the camera, 0.2 degrees per pixel.
            Vector2 drag = (Input.GetTouch(0).deltaPosition + Input.GetTouch(1).deltaPosition) * 0.5f;
            yaw += drag.x * 0.2f;
            pitch -= drag.y * 0.2f;
        }
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            // The zoom band is the left tenth of the screen; the drag must start inside it.
            if (touch.phase == TouchPhase.Began)
                zooming = touch.position.x < Screen.width * 0.1f;
            if (zooming && touch.phase == TouchPhase.Moved)
            {
                distance -= touch.deltaPosition.y * 0.05f;
                if (distance < minDistance) distance = minDistance;
                if (distance > maxDistance) distance = maxDistance;
            }
        }
        if (testFinishDistance)
        {
            distance = finishDistance;
            testFinishDistance = false;
        }
        transform.rotation = Quaternion.Euler(pitch, yaw, 0);
        transform.position = target.position - transform.rotation * Vector3.forward * distance;
    }
}
