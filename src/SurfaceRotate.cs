/*
 * Lets the player twist a piece about its local up axis by dragging; the engine's click is passed
 * to GameManager.Pick. MouseDown records the grab angle, lifts the piece and changes the sorting
 * order of some children. MouseHeld turns the piece to follow the pointer, and Update plays a
 * click for every 20 degrees turned. Snap tweens the piece to the nearest quarter turn and lowers
 * it, then UnblockUI restores sorting and asks GameManager for a final check.
 */
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class SurfaceRotate : MonoBehaviour
{

    Quaternion originalRotation;
    float startAngle;

    Camera cam;
    public Vector3 correctRotation;

    public float snappingThreshold;
    public float lerpSpeed;
    public float angle;

    public Vector3 tempVector;
    public int side;

    GameManager gm;
    Sequence mySequence;

    public Transform[] allTilesToRotate;

    float time;

    float lastAngle;

    float lastAngleSpeed;

    public Rigidbody rb;

    bool soundPlayed;

    bool sound;
    Vector3 delta;
    Vector3 lastPos;





    void Awake()
    {
        delta = new Vector3(0, 0, 0);
        lastPos = new Vector3(0, 0, 0);

        rb = GetComponent<Rigidbody>();
        cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        allTilesToRotate = gameObject.GetComponentsInChildren<Transform>();
    }

    // Sent by the engine to the pressed piece.
    void OnMouseDown()
    {
        gm.Pick(this);
    }

    public void MouseDown()
    {

        MasterAudio.PlaySound("grab");

        lastPos = Input.mousePosition;
        Vector3 screenPos = cam.WorldToScreenPoint(this.transform.position);
        Vector3 offset = Input.mousePosition - screenPos;

        // Adding the current yaw makes MouseHeld start from the piece's present rotation instead
        // of jumping. In MouseHeld, -angle works out to this yaw plus how far the pointer has
        // swept around the piece.
        startAngle = Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg + transform.localEulerAngles.y;

        // Uses sorting order -5 for the matching children during the drag; UnblockUI sets it back
        // to 0.
        changeOrder(-5);

        transform.DOMove(transform.position + 0.05f * transform.up, 0.05f);

    }

    void changeOrder(int orderNr)
    {
        for (int i = 0; i < allTilesToRotate.Length; i++)
        {

            // Children are matched by name: exactly Bg, slideBox or BaseCube, or any name
            // containing Tile_1, which also matches Tile_10.
            if (allTilesToRotate[i].name == "Bg" || allTilesToRotate[i].name == "slideBox" || allTilesToRotate[i].name == "BaseCube" || allTilesToRotate[i].name.Contains("Tile_1"))
            {
                allTilesToRotate[i].gameObject.GetComponent<MeshRenderer>().sortingOrder = orderNr;
            }


        }
    }

    public void MouseHeld()
    {
        Vector3 screenPos = cam.WorldToScreenPoint(this.transform.position);
        Vector3 offset = Input.mousePosition - screenPos;

        angle = Mathf.Atan2(offset.y + 0.05f, offset.x) * Mathf.Rad2Deg - startAngle;


        sound = true;

        transform.localRotation = Quaternion.AngleAxis(-angle, Vector3.up);

        delta = Input.mousePosition - lastPos;

        lastPos = Input.mousePosition;


    }

    public void Update()
    {
        if (sound)
        {
            if (!soundPlayed)
            {
                // Takes a new reference angle after each click, because soundPlayed is set to
                // false whenever a click plays.
                lastAngle = angle;
                soundPlayed = true;
            }

            if (Mathf.Abs(angle - lastAngle) > 20f)
            {
                // Pitch is 1 plus the pixels moved in the last MouseHeld call divided by 100, so a
                // 50-pixel move plays at 1.5.
                MasterAudio.ChangeVariationPitch("RotClick", false, "RotClick", 1 + (delta.magnitude / 100));

                MasterAudio.PlaySound("RotClick");
                soundPlayed = false;
            }


        }

    }

    public float GetTime()
    {
        return time;
    }

    public void Snap()
    {

        lastAngle = angle;
        sound = false;

        MasterAudio.PlaySound("leverback"); mySequence = DOTween.Sequence();

        Vector3 original = transform.localEulerAngles;
        int target = 0;

        // localEulerAngles.y lies in [0, 360), so exactly one branch matches; for example, 100
        // snaps to 90 and 330 snaps to 360.
        if (transform.localEulerAngles.y >= 0 && transform.localEulerAngles.y < 45f)
        {
            target = 0;
        }
        else if (transform.localEulerAngles.y >= 315 && transform.localEulerAngles.y < 360)
        {
            target = 360;
        }
        else if (transform.localEulerAngles.y >= 45 && transform.localEulerAngles.y < 135f)
        {
            target = 90;
        }
        else if (transform.localEulerAngles.y >= 135f && transform.localEulerAngles.y < 225f)
        {
            target = 180;
        }
        else if (transform.localEulerAngles.y >= 225 && transform.localEulerAngles.y < 315f)
        {
            target = 270;
        }


        // time is the remaining angle divided by 200, so going from 100 to 90 gives 0.05. Only
        // GetTime reads it; the rotation tween always lasts 0.15 s.
        time = Mathf.Abs(transform.localEulerAngles.y - target) / 200f;

        correctRotation = new Vector3(original.x, target, original.z);

        // Rotates to the snapped yaw, then drops the piece back by the 0.05 lift from MouseDown;
        // the UI is unblocked only after both tweens finish.
        mySequence.Append(transform.DOLocalRotate(correctRotation, 0.15f)).Append(transform.DOMove(transform.position - 0.05f * transform.up, 0.05f)).OnComplete(UnblockUI);


    }

    public void GoDown()
    {
        gm.SetBlockUi(false);
        gm.FinalCheck();

    }

    public void UnblockUI()
    {
        MasterAudio.PlaySound("click");
        changeOrder(0);
        gm.SetBlockUi(false);
        gm.FinalCheck();
    }
}
