/*
 * Orbits this camera around pivotTransform. It spins at rotationSpeed degrees per second until a
 * touch begins away from the UI, then switches for good to manual mode, where touch drags drive a
 * smoothed horizontal orbit speed and a clamped height. Every LateUpdate ends with LookAt, so
 * however the camera moved, it keeps facing the pivot.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraRotation : MonoBehaviour
{
 //editor
 private const string X_AXIS = "Mouse X";
 private const string Y_AXIS = "Mouse Y";
 [SerializeField]
 private Transform pivotTransform;
 [SerializeField]
 private float rotationSpeed = 15f;

 //runtime
 private float xSmooth, ySmooth;
 private Vector3 newPos;
 private bool manualRotate, isDefaultRotation = true;

 private Vector2 computedScreen;
 /// <summary>
 /// Reference resolution that Start divides by the real screen to scale horizontal drag; for
 /// example, 937 over a 1874 px wide screen gives 0.5, so a 10 px drag adds 5 to xSmooth.
 /// </summary>
 private Vector2 screenSize = new Vector2(937, 609);

 // singleton
 private static CameraRotation _instance;

 public static CameraRotation Instance
 {
  get
  {
   if (_instance == null)
   {
    _instance = (CameraRotation)FindObjectOfType(typeof(CameraRotation));
   }

   return _instance;
  }
 }

 void Start()
 {
    computedScreen = new Vector2(screenSize.x / Screen.width, screenSize.y / Screen.height);
 }

 private void LateUpdate()
 {
  if (isDefaultRotation)
   transform.RotateAround(pivotTransform.position, Vector3.up, rotationSpeed * Time.deltaTime);

  if (manualRotate)
  {
   // xSmooth times 7 is the turn in degrees per second, so at the clamp of 70 and 60 fps this
   // turns about 8.2 degrees per frame.
   float distSmooth = xSmooth * Time.deltaTime * 7;
   transform.RotateAround(pivotTransform.position, Vector3.up, distSmooth);

   if (!ClickedUI())
   {
    RotateManually();
   }
   else
   {
    // While the pointer is over UI, drag input is ignored, but speed still eases toward 1 or -1 by
    // sign, so the orbit slows yet keeps turning.
    xSmooth = Mathf.Lerp(xSmooth, xSmooth > 0 ? 1 : -1, Time.deltaTime * 0.8f);
   }
  }

  if (Input.touchCount > 0)
  {
   Touch touch = Input.touches[0];
   switch (touch.phase)
   {
    case TouchPhase.Began:
     OnBeginManualRotate();
     break;
   }
  }

  transform.LookAt(pivotTransform);
 }

 void OnBeginManualRotate()
 {
  if (!ClickedUI())
  {
   isDefaultRotation = false;
   manualRotate = true;
   
  }
 }

 void RotateManually()
 {
  float yMove = 0.0f;
  float xMove = 0.0f;

  if (Input.touchCount > 0)
  {
   Touch touch = Input.GetTouch(0);
   Vector2 touchDeltaPosition = touch.deltaPosition;

   switch (touch.phase)
   {
    case TouchPhase.Ended:
     {
      yMove = touchDeltaPosition.y * 3;
      xMove = touchDeltaPosition.x * computedScreen.x; 
      break;
     }

    default:
     {
      yMove = touchDeltaPosition.y * 3;
      if (touchDeltaPosition.x != 0)
        xMove = touchDeltaPosition.x * computedScreen.x;
      else
        xSmooth = Mathf.Lerp(xSmooth, 0, 0.2f);
      break;
     }
   }
  }

  ySmooth += yMove;
  xSmooth += xMove;
  xSmooth = Mathf.Clamp(xSmooth, -70, 70);

  newPos = new Vector3(transform.position.x, Mathf.Clamp(ySmooth + transform.position.y, 2, 10), transform.position.z);
  transform.position = Vector3.Lerp(transform.position, newPos, Time.deltaTime * 4);

  ySmooth = Mathf.Lerp(ySmooth, 0, Time.deltaTime * 5);
  // Eases toward ±1, not 0, so the manual orbit never fully stops; a value of exactly 0 drifts
  // toward -1.
  xSmooth = Mathf.Lerp(xSmooth, xSmooth > 0 ? 1 : -1, Time.deltaTime * 0.8f);
 }

 public void StopRotation()
 {
  isDefaultRotation = false;
 }



 private bool ClickedUI()
 {
  EventSystem current = EventSystem.current;


  if (current.IsPointerOverGameObject())
  {
   return true;
  }

  if (current.currentSelectedGameObject)
  {
   return true;
  }

  foreach (Touch t in Input.touches)
  {
   int id = t.fingerId;
   if (current.IsPointerOverGameObject(id))
   {
    return true;
   }
  }

  return false;
 }
}
