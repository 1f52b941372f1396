/*
 * Points an arrow from the player toward a target position. Once the player is within 30 units,
 * the arrow is replaced by a circle that grows toward four times unit scale. Start caches the
 * parent as the player and sets the rest position one unit above the local start. Initialize marks
 * a target as present, and FixedUpdate then re-aims on each physics step unless forceOff is set.
 * On arrival with the direction emitter active, the goal emitter takes over from it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionNavigator : MonoBehaviour
{

    [SerializeField] Transform arrowSprite;
    [SerializeField] TextMesh distance;
    [SerializeField] Renderer circle;

    /* Variables for UI-based circle */

    [SerializeField]
    public Image circleUI;
    [SerializeField]
    Canvas circleCanvas;




    [SerializeField] ParticleSystem directionEmitter;
    [SerializeField] ParticleSystem goalEmitter;

    private Vector3 defaultPosition;

    /// <summary>
    /// World-unit distance between player and target below which the circle replaces the arrow.
    /// </summary>
    float minDetectDistance = 30;

    bool hasTarget;

    Transform player;

    [SerializeField]
    public Transform startNodeHolder;

    public float rotateSpeed = 1;

    public Vector3 target;

    public bool enableUponSwitchCircle;

    bool focusOnTarget;

    public bool forceOff;

    //Singelton
    private static MissionNavigator _instance;

    public static MissionNavigator Instance
    {
        get
        {
            //Check if instance is null and find if null
            if (_instance == null)
                _instance = (MissionNavigator)FindObjectOfType(typeof(MissionNavigator));
            //Return the shared instance
            return _instance;
        }
    }

    void Awake()
    {
        //Assign the current object as the instance
        _instance = GetComponent<MissionNavigator>();
    }

    void Start()
    {
        arrowSprite.GetComponent<Renderer>().sortingOrder = 2;
        distance.GetComponent<Renderer>().sortingOrder = 3;

        player = transform.parent;

        defaultPosition = transform.localPosition + Vector3.up;

        directionEmitter.gameObject.SetActive(false);
    }

    public void Initialize(bool focusTarget = true)
    {
        hasTarget = true;
        focusOnTarget = focusTarget;
        RotateIndicatorNormalized();
    }


    public void positionStartNode(Transform pos)
    {
        pos.parent = startNodeHolder;
        pos.localPosition = Vector3.zero;

    }

    void FixedUpdate()
    {
        ToggleVisuals(!forceOff);
        if (hasTarget && !forceOff)
        {
            RotateIndicatorNormalized();
        }
    }

    void RotateIndicatorNormalized()
    {
        Quaternion startRotation = transform.rotation;
        Vector3 newDirection = target - transform.position;
        // With no player the distance is 999, which keeps the arrow mode.
        float boxDistance = player != null ? (target - player.transform.position).magnitude : 999;

        // With focusOnTarget false the arrow stays up even when the player is close.
        if (boxDistance < minDetectDistance && focusOnTarget) // near intersect target
        {
            arrowSprite.gameObject.SetActive(false);
            circle.gameObject.SetActive(true);

            if (directionEmitter.gameObject.activeSelf)
            {
                directionEmitter.gameObject.SetActive(false);
                goalEmitter.gameObject.SetActive(true);
                goalEmitter.Play();
            }

            // Eases the scale toward 4 by 1.5 * deltaTime of the remaining gap each step: with a
            // 0.02 s step, a scale of 3 moves to 3.03.
            circle.transform.localScale = Vector3.Lerp(circle.transform.localScale, Vector3.one * 4, 1.5f * Time.deltaTime);

            transform.eulerAngles = Vector3.zero;
        }
        else // not near intersect
        {
            circle.gameObject.SetActive(false);
            circle.transform.localScale = Vector3.one * 3.0f;
            // Re-parents to the player on every arrow-mode step, so the indicator rides with the
            // car at defaultPosition.
            transform.parent = player;
            transform.localPosition = defaultPosition;

            arrowSprite.gameObject.SetActive(true);

            // Only the yaw of the look rotation is kept below, so the vertical part of the
            // direction affects only the pitch, which is thrown away.
            newDirection.y = transform.position.y;
            Quaternion lookingDirection = Quaternion.LookRotation(newDirection, transform.up);
            // With rotateSpeed 1 the slerp returns lookingDirection outright; smaller values turn
            // only part of the way on each step.
            Quaternion finalDirection = Quaternion.Slerp(startRotation, lookingDirection, rotateSpeed);
            transform.eulerAngles = new Vector3(0, finalDirection.eulerAngles.y, 0);

            if (!directionEmitter.gameObject.activeSelf)
            {
                goalEmitter.gameObject.SetActive(false);
            }
        }
    }

    void ToggleVisuals(bool state)
    {

        if (arrowSprite.gameObject.activeSelf != state)
        {

        }
    }

    public void SetText(string text)
    {
        distance.text = text;
    }
}
