/*
 * Turns the object every frame to face the main camera, rotating only about the vertical axis.
 */
using UnityEngine;


public class BillboardGameObject : MonoBehaviour
{
    private Transform m_transform = null;
    private Transform m_camTransform = null;

    void Destroy()
    {
        m_camTransform = null;
    }

    void OnEnable()
    {
        m_transform = transform;
        // Camera.main is cached on enable, so the object keeps following that camera until it is
        // re-enabled.
        m_camTransform = Camera.main.transform;
    }

    void Update()
    {
        Vector3 direction = m_camTransform.position - m_transform.position;
        // Keeping only the vertical offset makes the target sit at the object's height: object
        // (0,0,0), camera (3,5,4) gives direction (0,5,0) and target (3,0,4).
        direction.x = direction.z = 0f;
        m_transform.LookAt(m_camTransform.position - direction);
    }
}
