/*
 * Each frame, casts a ray from the main camera to this object and tells every FadeIfBlockingBall
 * collider along it, other than this object, to fade, so this object stays visible behind scenery.
 */
using UnityEngine;

public class FadeChecker : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 toBall = transform.position - Camera.mainCamera.transform.position;

        Ray r = new Ray(Camera.mainCamera.transform.position, toBall);

        RaycastHit[] raycastHits = Physics.RaycastAll(r, toBall.magnitude);

        foreach (RaycastHit hit in raycastHits)
        {
            if (hit.collider.gameObject != gameObject)
            {
                FadeIfBlockingBall fade = hit.collider.GetComponent<FadeIfBlockingBall>();
                if (fade != null)
                {
                    fade.Fade();
                }
            }
        }
    }
}
