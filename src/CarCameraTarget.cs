/*
 * Pulls a camera pivot back along its local z axis and widens the main camera's field of view as
 * the parent rigidbody gains speed. InitializeCarCamera must run first, since it caches the
 * camera, the rigidbody, the resting position and the base field of view.
 */
using UnityEngine;

public class CarCameraTarget : MonoBehaviour
{
    [SerializeField] Camera mainCamera;

    public int offset = 4;
    Rigidbody parentRigidBody;

    Vector3 targetPosition;

    float defaultFieldOfView;


    void LateUpdate()
    {
        if(mainCamera != null)
        {
            transform.rotation = parentRigidBody.transform.rotation;

            // At a speed of 10 with offset 4, the target z is 10 / 2 + 4 = 9.
            targetPosition.z = parentRigidBody.velocity.magnitude / 2 + offset;

            transform.localPosition = Vector3.Lerp(transform.localPosition, targetPosition, 0.05f);

            mainCamera.fieldOfView = Mathf.Lerp(mainCamera.fieldOfView, defaultFieldOfView + (parentRigidBody.velocity.magnitude / 2), 0.15f);
       }
    }

    public void InitializeCarCamera()
    {
        mainCamera = Camera.main;
        parentRigidBody = GetComponentInParent<Rigidbody>();

        targetPosition = transform.localPosition;

        defaultFieldOfView = mainCamera.fieldOfView;
    }
}
