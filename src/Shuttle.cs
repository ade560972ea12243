/*
 * Moves the shuttle along the point list computed by ShuttleTrajectoryPrediction, and passes it to
 * physics when it enters the net zone. MoveStart takes the list, sets the first segment and plays
 * the hit sound and effect. ShuttleUpdate is called from outside each frame. It interpolates
 * between consecutive points, slows the speed by a small step at each new segment and sets moveEnd
 * at the last point. In the zone around the net plane, ShuttleRigidChange turns on the Rigidbody
 * and colliders so physics continues the motion. The class also places the shadow, sets up the
 * serve and counts smash and cross shots in the save data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shuttle : MonoBehaviour
{
    [SerializeField]
    Transform modelParent = null;
    [SerializeField]
    Transform shuttleModel = null;
    [SerializeField]
    ShuttleTrajectoryPrediction trajectoryPrediction = null;

    [SerializeField]
    Rigidbody myRd = null;
    [SerializeField]
    Collider[] colliders = null;
    [SerializeField]
    SpriteRenderer shadow = null;
    bool smashHit = false;
    bool netCheck = false;

    
    bool moveCheck = false;
    /// <summary>
    /// Time spent in the current segment, scaled by moveSpeed and normalised by the prediction's
    /// GetMoveTime.
    /// </summary>
    float moveTime = 0f;
    int moveCount = 0;
    Vector3 moveStartPos = Vector3.zero, moveEndPos = Vector3.zero;
    List<Vector3> movePositonList = new List<Vector3>();
    bool moveEnd = false;

    [SerializeField]
    GameObject hitCheckObje = null;

    [SerializeField]
    GameObject shuttleHitEffe = null;
    [SerializeField]
    GameObject shuttleSmashEffe = null;
    [SerializeField]
    GameObject shuttleLangingEffe = null;
    [SerializeField]
    GameObject shuttleNetEffe = null;
    [SerializeField]
    GameObject shuttleSurveWaitEffe = null;

    [SerializeField]
    float mass = 0.0055f;
    public float GetMass { get { return mass; } }
    [SerializeField]
    float drag = 3f;
    public float GetDrag { get { return drag; } }
    public Transform ModelParent { get { return modelParent; } }
    public ShuttleTrajectoryPrediction TrajectoryPrediction { get { return trajectoryPrediction; } }

    public bool SmashHit { get { return smashHit; } }
    public bool NetCheck { get { return netCheck; } }
    public bool MoveCheck { get { return moveCheck;  } set { moveCheck = value; } }
    public bool MoveEnd { get { return moveEnd; } }

    [SerializeField]
    float minMoveSpeed = 1.25f;
    [SerializeField]
    float moveSpeed = 1f;
    IEnumerator hitActionEnd = null;

    public void Initialize()
    {
        trajectoryPrediction.Initialize();
    }

    [SerializeField]
    float defaultShadowScale = 1.5f;
    public void ShuttleUpdate()
    {
        if (moveCheck)
        {
            // Each segment takes GetMoveTime / moveSpeed seconds. For example, 0.1 at speed 2
            // gives 0.05 seconds.
            moveTime += Time.deltaTime * moveSpeed;
            Vector3 moveDir = moveEndPos - moveStartPos;
            modelParent.rotation = Quaternion.LookRotation(moveDir, Vector3.up);
            //基礎移動
            float per = moveTime / trajectoryPrediction.GetMoveTime;
            Vector3 nowMovePos = Vector3.Lerp(moveStartPos, moveEndPos, per);
            transform.position = nowMovePos;

            // Any overshoot is dropped: moveTime restarts at 0 and the next segment begins at its
            // start point.
            if (per >= 1f)
            {
                moveCount++;
                moveTime = 0f;
                MoveSpeedDown();

                // GetMoveLastPoint is the segment count. On reaching it, the shuttle is pinned at
                // the final point and moveEnd is set.
                if (moveCount >= trajectoryPrediction.GetMoveLastPoint)
                {
                    moveCount = 0;
                    transform.position = moveEndPos;
                    moveCheck = false;
                    moveEnd = true;
                    return;
                }
                MovePosCheck();
                transform.position = moveStartPos;
            }
        }


        if (!netCheck)
        {
            // The net zone is within 0.1 of z = 0, below a height of 1.45 and within 3.2 in x.
            // Entering it sets netCheck, so the switch happens only once until ServeSet or
            // MoveStart turns physics off again.
            if (Mathf.Abs(transform.position.z) <= 0.1f)
            {
                if (transform.position.y < 1.45f)
                {
                    if (Mathf.Abs(transform.position.x) < 3.2f)
                    {
                        ShuttleRigidChange(true);
                    }
                }
            }
        }

        ShadowPosSet();
        // The shadow shrinks with height. With the default of 1.5, it is 1.5 at y ≤ 1 and 0.5 at y
        // = 4. The clamp at 1.2 keeps it at 0.3 or above.
        float scale = defaultShadowScale - Mathf.Clamp((transform.position.y - 1f) / 3f, 0f, defaultShadowScale * 0.8f);
        shadow.transform.localScale = new Vector3(scale, scale, 1f);
    }

    public void MoveStart(bool isServe)
    {
        shuttleLangingEffe.gameObject.SetActive(false);
        shuttleSurveWaitEffe.gameObject.SetActive(false);

        ShuttleRigidChange(false);
        moveCount = 0;
        moveTime = 0f;

        movePositonList = trajectoryPrediction.MovePositonList;
        // The list needs at least two points.
        modelParent.LookAt(movePositonList[1], Vector3.up);
        MovePosCheck();
        transform.position = moveStartPos;
        moveCheck = true;
        moveEnd = false;


        // If the second point is lower than the first, the shot starts downward and counts as a
        // smash, which picks the sound and the effect.
        if (movePositonList[0].y <= movePositonList[1].y)
        {
            smashHit = false;
            if (isServe)
            {
                SoundManager.PlaySe(SoundName.Se.SE_HitServe);
            }
            else
            {
                SoundManager.PlaySe(SoundName.Se.SE_HitNormal);
            }
        }
        else
        {
            smashHit = true;
            SoundManager.PlaySe(SoundName.Se.SE_HitSmash);
        }

        HitAction();
    }

    public void MovePosCheck()
    {
        moveStartPos = movePositonList[moveCount];
        moveEndPos = movePositonList[moveCount + 1];
    }

    public void ServeSet( Vector3 servePos)
    {
        shuttleLangingEffe.gameObject.SetActive(false);
        ShuttleRigidChange(false);
        shuttleSurveWaitEffe.gameObject.SetActive(true);
        moveEnd = false;

        moveCheck = false;
        HitCheckActive(false);
        transform.position = servePos;
        transform.localEulerAngles = Vector3.zero;
        modelParent.localEulerAngles = new Vector3(90f, 0f, 0f);
        ShadowPosSet();
    }

    public void ShuttleHitTypeCheck()
    {
        List<Vector3> movePositionList = trajectoryPrediction.MovePositonList;

        if (movePositionList[0].y > movePositionList[1].y)
        {
            SaveData.PlaydataSmashCount++;
        }

        // A cross shot has its first point and its last predicted point on opposite sides of x =
        // 0. Mathf.Sign returns 1 for 0, so x = 0 counts as the positive side.
        if (Mathf.Sign(movePositionList[0].x) != 
            Mathf.Sign(trajectoryPrediction.GetMoveLastPos().x))
        {
            SaveData.PlayDataCrossCount++;
        }
    }

    public bool ShuttleMoveCheck()
    {
        bool stopped = false;
        // The shuttle stops at or below the ground or once the path is finished. Physics is frozen
        // and the landing effect is shown.
        if(transform.position.y <= 0f || MoveEnd)
        {
            stopped = true;
            myRd.isKinematic = true;
            moveCheck = false;
            shuttleLangingEffe.gameObject.SetActive(true);
        }
        return stopped;
    }

    void ShuttleRigidChange(bool on)
    {
        myRd.velocity = Vector3.zero;
        myRd.angularVelocity = Vector3.zero;
        // If no colliders are assigned, only the velocities are cleared, and netCheck and
        // isKinematic stay as they are.
        if(colliders != null && colliders.Length > 0)
        {
            netCheck = on;
            myRd.isKinematic = !on;
            for (int i = 0; i < colliders.Length; i++)
            {
                colliders[i].enabled = on;
            }

            if (on)
            {
                moveCheck = false;
                float push = 0.01f;
                // The impulse pushes back against the direction of travel: a shuttle moving toward
                // +z gets -0.01. The torque is 600 times that, here -6 about x.
                if(moveEndPos.z > moveStartPos.z)
                {
                    push *= -1;
                }
                myRd.AddForce(new Vector3(0, 0, push), ForceMode.Impulse);
                myRd.AddTorque(new Vector3(push * 600f, 0, 0), ForceMode.Impulse);
            }
            shuttleNetEffe.gameObject.SetActive(on);
        }
    }

    public void MoveSpeedSet(float power)
    {
        if(power <= 0)
        {
            moveSpeed = minMoveSpeed;
            return;
        }
        // For example, power 100 gives 1.25 + 0.5 = 1.75. MoveSpeedDown then takes off 0.02 per
        // segment, down to minMoveSpeed.
        moveSpeed = minMoveSpeed + power * 0.005f;
    }
    void MoveSpeedDown()
    {
        moveSpeed -= 0.02f;
        if(moveSpeed < minMoveSpeed)
        {
            moveSpeed = minMoveSpeed;
        }
    }

    public void HitCheckActive(bool hitCheck)
    {
        hitCheckObje.gameObject.SetActive(hitCheck);
    }

    void HitAction()
    {
        // A new hit restarts the effect timer, so an earlier timer cannot hide the new effect
        // early.
        if(hitActionEnd != null)
        {
            StopCoroutine(hitActionEnd);
            shuttleHitEffe.gameObject.SetActive(false);
            shuttleSmashEffe.gameObject.SetActive(false);
        }

        if (smashHit)
        {
            shuttleSmashEffe.gameObject.SetActive(true);
        }
        else
        {
            shuttleHitEffe.gameObject.SetActive(true);
        }

        hitActionEnd = HitActionEnd(0.5f);
        StartCoroutine(hitActionEnd);
    }
    IEnumerator HitActionEnd(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        shuttleHitEffe.gameObject.SetActive(false);
        shuttleSmashEffe.gameObject.SetActive(false);
        hitActionEnd = null;
    }

    public void ShadowPosSet()
    {
        // Places the shadow directly under the shuttle at a fixed height of 0.02.
        shadow.transform.position = new Vector3(transform.position.x, 0.02f, transform.position.z);
    }
}
