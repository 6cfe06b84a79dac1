/*
 * Opens and closes the trunk and frunk lids by one degree per frame toward a state that T and F
 * toggle. Both animations run every Update. Awake caches the lid transforms. Start fetches the
 * walking camera from the object tagged GameController, and Update reads it whenever a key is
 * pressed.
 */
using UnityEngine;

//this class hanldes the animations of the frunk and trunk doors opening and closing
public class FrunkTrunk : MonoBehaviour
{
    [HideInInspector]
    public bool isTrunkOpen;
    [HideInInspector]
    public bool isFrunkOpen;

    public GameObject Trunk;
    public GameObject Frunk;

    private float distance_sqr;
    private float angleDiff;
    private float newAngle;

    private Transform trunkTransform;
    private Transform frunkTransform;
    private GameObject WalkCamera;

    private void Awake()
    {
        isTrunkOpen = false;
        isFrunkOpen = false;
        trunkTransform = Trunk.transform;
        frunkTransform = Frunk.transform;
    }

    void Start()
    {
        SimControl simControlScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<SimControl>();
        WalkCamera = simControlScript.WalkCamera;
    }

    void Update()
    {
        TrunkAnimation();
        FrunkAnimation();
    }

    private void TrunkAnimation()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            distance_sqr = (WalkCamera.transform.position - transform.position).sqrMagnitude;
            // 36 is a squared distance, so the key works only within 6 units; farther presses are
            // ignored.
            if (distance_sqr < 36)
            {
                isTrunkOpen = !isTrunkOpen;
            }

        }

        // The trunk's x angle climbs to 70 when open and falls to 0 when closed, so a full opening
        // takes 70 frames.
        angleDiff = isTrunkOpen ? 1 : -1;
        newAngle = Mathf.Clamp(trunkTransform.localEulerAngles.x + angleDiff, 0f, 70f);

        trunkTransform.localEulerAngles = new Vector3(newAngle, 0, 0);
    }

    private void FrunkAnimation()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            distance_sqr = (WalkCamera.transform.position - transform.position).sqrMagnitude;
            if (distance_sqr < 36)
            {
                isFrunkOpen = !isFrunkOpen;
            }
        }

        // The frunk turns the other way: opening lowers the angle toward 300 and closing raises it
        // toward 359.9. Keeping the upper bound below 360 stops Unity's 0..360 angle readback from
        // wrapping to 0, which the clamp would then snap to 300.
        angleDiff = isFrunkOpen ? -1 : 1;
        newAngle = Mathf.Clamp(frunkTransform.localEulerAngles.x + angleDiff, 300f, 359.9f);

        frunkTransform.localEulerAngles = new Vector3(newAngle, 0, 0);
    }

}
