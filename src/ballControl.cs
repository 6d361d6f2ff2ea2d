/*
 * Drives a rolling ball in Unity. It reads stick input, moves the Rigidbody, and grows the ball,
 * its shadow, trail, skid width and camera view as collected mass crosses stage thresholds.
 * Pickups, blasts and rival kills add to tmpMass. Once firstColl is set, increasePoint1B1 moves
 * tmpMass into myMass one unit at a time, and each trigger entry ends in BallCamNSize, which can
 * advance the ObjDiff stage through BallANDC, incrLocSc and incrBallScale. StartPlayerGame must
 * run first, because it sets state, rb and the repeating mass transfer that Update and the stage
 * code depend on. Shared settings come from tmpSet.inst, FollowP.instance and
 * CanvasController.instant, and other scripts reach this ball through the static insta.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ballControl : MonoBehaviour
{
    //attributes
    public Material Atlas_Matsl, Trans_Manual, WareMain, WareTrans, WareChild, WareChildT;
    /// <summary>
    /// Assigned in Awake. If more than one instance exists, the last one to wake is the one other
    /// scripts see.
    /// </summary>
    public static ballControl insta;

    /// <summary>
    /// Filled from the name input in StartPlayerGame, then copied onto the crown object and the
    /// ball object as their names.
    /// </summary>
    public string Myname;
    public GameObject playerShadow;
    public GameObject playerCrow;
    public RawImage indicatoR;
    public Image SizeUpFill;
    public Skidmarks skidMarksController;

    /// <summary>
    /// In sState mode this is the velocity multiplier. Otherwise it eases toward changeInSpeed and
    /// is the impulse size, used only while it stays below 3.8.
    /// </summary>
    public float speed;
    public GameObject GM;
    private GameObject[] particle;

    public Camera CM;

    private Rigidbody rb;
    public GameObject PointCollector;

    //particlePart
    public GameObject wallParti, carParti, Bound_wall;

    /// <summary>
    /// Crushed cars wait here, disabled, until CarStart takes them out in the same order they went
    /// in.
    /// </summary>
    private Queue<GameObject> cars = new Queue<GameObject>();

    /// <summary>
    /// Zero-based child index into carParti, taken as CarUnqNo minus one.
    /// </summary>
    private int carUID;

    //player param
    private GameObject Stunt_Local_CM;
    public Material Black;

    //rotate Attribute
    private Quaternion rot;
    private Vector3 rotate;

    private Vector3 pos, partPpos, dir;
    /// <summary>
    /// Vector from the ball to the camera, captured once when the game starts.
    /// </summary>
    public Vector3 newOffSet;
    private Vector3 ballLocScale, aiLocScale, partLocScale;
    /// <summary>
    /// Starts at the camera position, and cameraDis shifts it by 5 units along two axes on every
    /// size-up.
    /// </summary>
    public Vector3 newCamPOs;

    //General data cache
    public bool state, sState;
    /// <summary>
    /// myMass is the mass that drives every threshold. tmpMass is mass still waiting to be moved
    /// into myMass, and myKill counts rivals removed and is passed to showKill.
    /// </summary>
    public int myMass, tmpMass, myKill;
    /// <summary>
    /// ObjDiff is the growth stage, running from 0 and stopping at 8. BallMass holds the value read
    /// from the last object touched, and partSc is the next Bound_wall child that incrParticleSize
    /// enlarges.
    /// </summary>
    private int ObjDiff, BallMass, partSc;
    public int camNO;
    /// <summary>
    /// metal holds the last touched object's metal value, which is compared with exact float
    /// equality. ShadowSizeP is set by incrLocSc just before incrBallScale adds it to each shadow
    /// axis.
    /// </summary>
    private float metal, ShadowSizeP;
    private int rivalMass;

    //AiBallsPos
    private GameObject[] AiRSPAN;

    public Text sizeUp, InAir;
    /// <summary>
    /// Counts size-ups made below mass 850, and the count is shown in the sizeUp label.
    /// </summary>
    private int sizeUpCounter;

    private int lastSkid = -1;

    /// <summary>
    /// FixedUpdate eases the camera toward this value, and BallANDC raises it one stage at a time
    /// from 45 up to 70.
    /// </summary>
    private float targetFieldOfView = 40.0f;
    /// <summary>
    /// The lerp target for speed in impulse mode. It rises by 0.5 per stage, becomes 40 during a
    /// stunt boost and is reset to 30 by normalSPD.
    /// </summary>
    public float changeInSpeed = 20f;
    private float changeInLpeed = 1f;
   
    /// <summary>
    /// Stays false until the first item with BallMass 0 or 1 is collected. Until then
    /// increasePoint1B1 leaves tmpMass untouched, so any earlier points stay pending.
    /// </summary>
    private bool firstColl;

    #region awake,startGame
    private void Awake()
    {
        // Exposes this component to other scripts through ballControl.insta.
        insta = this;
    }

    public void StartPlayerGame()
    {


        // state lets Update steer the ball. accessModifier enables the small-item pickup branches,
        // AI collision scoring and BlastOfObj.
        state = true;
        tmpSet.inst.accessModifier = true;
        Myname = tmpSet.inst.PlayerName_TX.text;
        // The array is sized to match tmpSet.inst.Ai, one slot per entry there.
        AiRSPAN = new GameObject[tmpSet.inst.Ai.Length];


        // A non-empty name is saved under UsName only when it differs from the stored one. An
        // empty field falls back to "Player", which is saved and then read back.
        if (Myname.Length > 0)
        {
            if (Myname.Equals(PlayerPrefs.GetString("UsName")))
            {
                Myname = PlayerPrefs.GetString("UsName");
            }
            else
            {
                PlayerPrefs.SetString("UsName", Myname);
            }

        }
        else
        {
            PlayerPrefs.SetString("UsName", "Player");
            Myname = PlayerPrefs.GetString("UsName");
        }
        playerCrow.name = Myname;
        transform.name = Myname;

        // Captures the starting scale so LerpBall has a target before any growth.
        ballLocScale = this.transform.localScale;
        newOffSet = CM.transform.position - transform.position;
        particle = new GameObject[5];

        // rb must be set here before Update steers the ball, since both branches of Update write
        // to it.
        rb = GetComponent<Rigidbody>();
        // In sState mode the ball starts at speed 20.
        if (sState)
            speed = 20f;
        newCamPOs = CM.transform.position;


        // The ball starts with the camera's heading.
        transform.rotation = Quaternion.Euler(0, CM.transform.rotation.eulerAngles.y, 0);

        // After a 1 s delay, increasePoint1B1 repeats every 0.01 s for as long as the object
        // lives. Each run moves at most one unit from tmpMass to myMass.
        InvokeRepeating("increasePoint1B1", 1.0f, 0.01f);

    }
    #endregion

    /// <summary>
    /// Runs on the fixed timestep, so the field of view moves 2% of the remaining gap toward
    /// targetFieldOfView each physics step. From 40 toward 45, the first step lands on 40.1 and later
    /// steps shrink, so the zoom eases out rather than snapping.
    /// </summary>
    private void FixedUpdate()
    {
        // The zoom only advances while canvasState is true.
        if(CanvasController.instant.canvasState)
        CM.fieldOfView = Mathf.Lerp(CM.fieldOfView, targetFieldOfView, 0.02f);


    }

    /// <summary>
    /// Example: a 10-point kill sets tmpMass to 10, and ten later runs raise myMass by 10 while
    /// tmpMass returns to 0.
    /// </summary>
    private void increasePoint1B1()
    {

        if (firstColl)
        {
            if (tmpMass != 0)
            {
                myMass++;
                tmpMass--;

            }
        }
    }


    void Update()
    {
        // Nothing moves while canvasState is false. With state false, the frame only logs.
        if (CanvasController.instant.canvasState)
        {
            if (!state)
            {
                Debug.Log(state);
                Debug.Log("asdas");
            }
            else if (state)
            {


                // dir is reset every frame. If playerNcamRD is outside 0 to 3, checkYourAxis
                // leaves it at zero, and the ball is handled as having no input.
                dir = Vector3.zero;

                checkYourAxis();
                Vector3 direct = new Vector3(dir.x, 0, dir.z);

                if (direct != Vector3.zero)
                {
                    // Points the arrow along the input. Input (0,0,1) gives Atan2 of 90°, minus
                    // 90, for a Z rotation of 0. Input (1,0,0) gives −90.
                    indicatoR.rectTransform.rotation = Quaternion.Euler(90, 0, Mathf.Atan2(dir.z, dir.x) * Mathf.Rad2Deg - 90);
                }
                else
                {
                    // With no input, Atan2(0,0) is 0, so the Z rotation is 0 and only the X tilt
                    // from FollowP.instance.RdDir changes.
                    indicatoR.rectTransform.rotation = Quaternion.Euler(FollowP.instance.RdDir, 0, Mathf.Atan2(dir.z, dir.x) * Mathf.Rad2Deg);

                }


                if (direct != Vector3.zero)
                {
                    rb.drag = 1f;
                    rb.angularDrag = .05f;
                    // (vz, 0, −vx) is the horizontal axis perpendicular to travel, which is the
                    // axis a ball rolls about. Moving +z at 2 gives (240, 0, 0), and
                    // angularVelocity moves 0.5·deltaTime of the way toward it each frame.
                    rotate = (new Vector3(rb.velocity.z, 0, -rb.velocity.x) * 120f);
                    rb.angularVelocity = Vector3.Lerp(rb.angularVelocity, rotate, 0.5f * Time.deltaTime);

                }
                else
                {
                    // With no input, the velocity is replaced by (0,−1,0) and spin is cleared, so
                    // the ball stops at once instead of coasting.
                    rb.velocity = Vector3.down;
                    rb.angularVelocity = Vector3.zero;
                }

                if (direct != Vector3.zero)
                {
                    // Example with changeInSpeed 20 and deltaTime 0.02: a speed of 3 becomes 3 +
                    // 17·0.02 = 3.34, and that impulse is applied along the normalized input. Once
                    // speed reaches 3.8 outside sState, neither branch adds force.
                    if ((speed < 3.8f) && (!sState))
                    {
                        speed = Mathf.Lerp(speed, changeInSpeed, 1f * Time.deltaTime);
                        rb.AddForce(direct.normalized * speed, ForceMode.Impulse);
                    }
                    else if (sState)
                    {
                        // direct is not normalized, so half stick gives half velocity. The
                        // vertical velocity is also set to zero every frame.
                        rb.velocity = direct * speed;
                    }
                }

            }

        }
    }



    /// <summary>
    /// Turns stick axes into world x/z to match the camera heading held in
    /// FollowP.instance.playerNcamRD. Example: with value 2, pushing up (Vertical 1) gives dir.x =
    /// 1.
    /// </summary>
    void checkYourAxis()
    {
        if (FollowP.instance.playerNcamRD == 0)
        {
            dir.x = ControlFreak2.CF2Input.GetAxis("Horizontal");
            dir.z = ControlFreak2.CF2Input.GetAxis("Vertical");

        }
        else if (FollowP.instance.playerNcamRD == 1)
        {
            dir.x = -ControlFreak2.CF2Input.GetAxis("Horizontal");
            dir.z = -ControlFreak2.CF2Input.GetAxis("Vertical");

        }
        else if (FollowP.instance.playerNcamRD == 2)
        {
            dir.x = ControlFreak2.CF2Input.GetAxis("Vertical");
            dir.z = -ControlFreak2.CF2Input.GetAxis("Horizontal");

        }
        else if (FollowP.instance.playerNcamRD == 3)
        {
            dir.x = -ControlFreak2.CF2Input.GetAxis("Vertical");
            dir.z = ControlFreak2.CF2Input.GetAxis("Horizontal");

        }
    }





    #region Ball_Every_Interaction
    /// <summary>
    /// Runs until the object is disabled, moving the scale 3·deltaTime of the remaining gap toward
    /// ballLocScale each frame. Each call to incrBallScale starts another run.
    /// </summary>
    IEnumerator LerpBall()
    {
        while (true)
        {
            this.transform.localScale = Vector3.Lerp(this.transform.localScale, ballLocScale, 3f * Time.deltaTime);

            yield return null;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // Touching anything not tagged Ground shows the InAir text and child 1, which holds the
        // TrailRenderer. Landing on Ground hides both.
        if (collision.gameObject.tag != "Ground")
        {
            InAir.gameObject.SetActive(true);
            InAir.transform.GetComponent<Animation>().Play();
            transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            InAir.gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
        }

        // Every SmI object must carry objectScript, or the BallMass lookup throws. BallMass 200,
        // 201 and 202 choose Bound_wall child 0, 1 or 2, while higher values only vibrate.
        if (collision.gameObject.tag == "SmI" && collision.gameObject.GetComponent<objectScript>().BallMass >= 200)
        {
            if (collision.gameObject.GetComponent<objectScript>().BallMass == 200)
            {
                BoundwallPart(0, collision.gameObject);
            }
            else if (collision.gameObject.GetComponent<objectScript>().BallMass == 201)
            {
                BoundwallPart(1, collision.gameObject);
            }
            else if (collision.gameObject.GetComponent<objectScript>().BallMass == 202)
            {

                BoundwallPart(2, collision.gameObject);

            }
            // Calls Vibration.Vibrate directly rather than through VibrateIfOn, so the vibE
            // preference is not read here.
            Vibration.Vibrate(50);
        }
        //Ai Collision
        if (tmpSet.inst.accessModifier && collision.gameObject.tag == "AiB")
        {

            rivalMass = collision.gameObject.GetComponent<AiBehave>().AiMass;
            #region AI_CpPL_ReaDie

            // The first matching band wins. Example: rival 150 against player 170 fails the 80
            // band and scores 15 in the 160 band. Rival 70 against player 170 scores 10 in the
            // first band. If no band matches, the rival stays.
            if (rivalMass < 80 && myMass > 80)
            {
                AiKillScore(collision.gameObject, 10);
            }
            else if (rivalMass < 160 && myMass > 160)
            {
                AiKillScore(collision.gameObject, 15);
            }
            else if (rivalMass < 320 && myMass > 320)
            {
                AiKillScore(collision.gameObject, 25);
            }
            else if (rivalMass < 400 && myMass > 400)
            {
                AiKillScore(collision.gameObject, 25);
            }
            else if (rivalMass < 550 && myMass > 550)
            {
                AiKillScore(collision.gameObject, 35);
            }
            else if (rivalMass < 675 && myMass > 675)
            {
                AiKillScore(collision.gameObject, 35);
            }
            else if (rivalMass < 800 && myMass > 800)
            {
                AiKillScore(collision.gameObject, 40);
            }
            else if (rivalMass > 800 && rivalMass < myMass)
            {
                AiKillScore(collision.gameObject, 40);
            }
            // Runs after every AI collision, whether or not a kill happened.
            tmpSet.inst.showKill(myKill);

            #endregion

        }

    }

    /// <summary>
    /// Queues the points into tmpMass, plays the burst on Bound_wall child 3, hides the rival and
    /// its shadow and crown, and schedules the respawn. accessM4Ai stays false until RespawnAIs
    /// finishes.
    /// </summary>
    private void AiKillScore(GameObject rival, int points)
    {
        tmpMass += points;
        myKill++;
        pos = rival.transform.position;

        // The burst texture is picked from AI_Particle_B by the rival's MySkin_Effect index.
        Bound_wall.transform.GetChild(3).GetComponent<Renderer>().material.mainTexture = tmpSet.inst.AI_Particle_B[rival.GetComponent<AiBehave>().MySkin_Effect];
        Bound_wall.transform.GetChild(3).position = pos;
        Bound_wall.transform.GetChild(3).transform.GetComponent<ParticleSystem>().Play();
        Vibration.Vibrate(100);

        // The rival is disabled rather than destroyed, so RespawnAIs can bring the same object
        // back after 5 s.
        rival.SetActive(false);
        rival.GetComponent<AiBehave>().ShadowA.SetActive(false);
        rival.GetComponent<AiBehave>().MyCrown.SetActive(false);
        StartCoroutine(RespawnAIs(rival, 5));
        tmpSet.inst.accessM4Ai = false;
        collectPoint(points);
    }


    /// <summary>
    /// The shadow and crown are restored along with the rival, because AiKillScore hid them
    /// separately.
    /// </summary>
    private IEnumerator RespawnAIs(GameObject go, float t)
    {
        yield return new WaitForSeconds(t);
        go.SetActive(true);
        go.GetComponent<AiBehave>().ShadowA.gameObject.SetActive(true);
        go.GetComponent<AiBehave>().MyCrown.SetActive(true);
        tmpSet.inst.accessM4Ai = true;

    }

    void OnTriggerEnter(Collider other)
    {

        // Objects with BallMass of 4 or more enter this branch without checking accessModifier.
        // BlastOfObj checks it before scoring.
        if ((other.gameObject.tag == "SmI") && (other.gameObject.GetComponent<objectScript>().BallMass >= 4))
        {

            // Below mass 320, warehouses switch to their see-through materials instead of
            // breaking. OnTriggerExit puts back WareMain or WareChild.
            if (myMass < 320 && other.gameObject.name == "warehouse_Main")
            {
                EnterTransExit(other.gameObject, WareTrans);
            }
            else if (myMass < 320 && other.gameObject.name == "warehouse_Child")
            {
                EnterTransExit(other.gameObject, WareChildT);
            }
            else
            {
                BallMass = other.gameObject.GetComponent<objectScript>().BallMass;
                metal = other.gameObject.GetComponent<objectScript>().metal;
                // Below mass 320, every other large object also turns see-through with
                // Trans_Manual. OnTriggerExit restores Atlas_Matsl.
                if (myMass < 320)
                {
                    EnterTransExit(other.gameObject, Trans_Manual);
                }
                else if (myMass >= 320 && (((BallMass == 4) || (BallMass == 6)) && (metal == 3.0f)))
                {
                    BlastOfObj(BallMass, other.gameObject);

                }
                else if (myMass >= 400 && ((BallMass == 5 || BallMass == 6 || BallMass == 8) && (metal == 4)))
                {
                    BlastOfObj(BallMass, other.gameObject);

                }
                else if (myMass >= 450 && (BallMass == 7) && (metal == 4))
                {
                    // Only objects with CarUnqNo 43 also raise the Food4Bar counter.
                    if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 43) PlayerPrefs.SetInt("Food4Bar", PlayerPrefs.GetInt("Food4Bar") + 1);
                    BlastOfObj(BallMass, other.gameObject);

                }
                else if (myMass >= 550 && (BallMass == 9) && (metal == 5))
                {
                    BlastOfObj(BallMass, other.gameObject);

                }
                else if (myMass >= 600 && ((BallMass == 10 || BallMass == 12) && (metal == 5.0f || metal == 5.5f)))
                {
                    BlastOfObj(BallMass, other.gameObject);
                }
                else if (myMass >= 450 && ((BallMass >= 11 && BallMass <= 13) && metal == 6))
                {
                    BlastOfObj(BallMass, other.gameObject);

                }
                else if ((myMass >= 650 || myMass >= 680) && ((BallMass >= 11 && BallMass <= 14) && metal == 7))
                {
                    BlastOfObj(BallMass, other.gameObject);
                }
                else if (myMass >= 800 && (BallMass == 15) && (metal == 7))
                {
                    BlastOfObj(BallMass, other.gameObject);

                }
                else
                {
                    // A large object that matches no band is only made see-through, with no score.
                    EnterTransExit(other.gameObject, Trans_Manual);
                }

            }

        }
        else if (tmpSet.inst.accessModifier)
        {

            //more less collect Part
            if ((other.gameObject.tag == "SmI") && ((other.gameObject.GetComponent<objectScript>().BallMass >= 0) && (other.gameObject.GetComponent<objectScript>().BallMass <= 1)))
            {
                BallMass = other.gameObject.GetComponent<objectScript>().BallMass;
                metal = other.gameObject.GetComponent<objectScript>().metal;
                tmpMass += BallMass;
                firstColl = true;
                // Items with metal 0 choose a wallParti child by CarUnqNo, and unlisted numbers
                // fall back to child 0. particleCodeN also hides the object.
                if (other.gameObject.tag == "SmI" && BallMass == 1 && metal == 0)
                {
                    if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 27)
                    {
                        particleCodeN(other.gameObject, 15);
                        PlayerPrefs.SetInt("Hydra20", PlayerPrefs.GetInt("Hydra20") + 1);

                    }
                    else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 21)
                    {
                        particleCodeN(other.gameObject, 5);
                    }
                    else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 22)
                    {
                        particleCodeN(other.gameObject, 9);
                    }
                    else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 23)
                    {
                        particleCodeN(other.gameObject, 10);
                    }
                    else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 24)
                    {
                        particleCodeN(other.gameObject, 11);
                    }
                    else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 25)
                    {
                        particleCodeN(other.gameObject, 12);
                    }
                    else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 26)
                    {
                        particleCodeN(other.gameObject, 3);
                    }
                    else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 28)
                    {
                        // CarUnqNo 28 adds 2 on top of BallMass 1, for 3 in total. Its parent must
                        // exist, and the parent's tag decides which counter rises.
                        tmpMass += 2;
                        if (other.gameObject.transform.parent.tag == "People")
                        {
                            PlayerPrefs.SetInt("PeopleH5", PlayerPrefs.GetInt("PeopleH5") + 1);
                        }
                        else if (other.gameObject.transform.parent.tag == "Rooster")
                        {
                            PlayerPrefs.SetInt("roosDest", PlayerPrefs.GetInt("roosDest") + 1);
                        }
                        else if (other.gameObject.transform.parent.tag == "Coww")
                        {
                            PlayerPrefs.SetInt("cowDest", PlayerPrefs.GetInt("cowDest") + 1);
                        }

                        particleCodeN(other.gameObject, 16);

                    }
                    else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 31)
                    {
                        // CarUnqNo 31 and 32 use Bound_wall children 5 and 6 instead of wallParti.
                        particleCodeNW(other.gameObject, 5);
                    }

                    else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 32)
                    {
                        particleCodeNW(other.gameObject, 6);
                    }
                    else
                    {
                        particleCodeN(other.gameObject, 0);
                    }
                    VibrateIfOn(30);
                    collectPoint(BallMass);
                }
                else if (other.gameObject.tag == "SmI" && BallMass == 1 && metal == 0.5f)
                {
                    // At metal 0.5, only CarUnqNo 41 and 42 play a burst and hide the object. Any
                    // other number still vibrates and shows points, but stays visible.
                    if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 41)
                    {

                        particleCodeNW(other.gameObject, 7);

                    }
                    else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 42)
                    {

                        particleCodeNW(other.gameObject, 8);
                    }
                    VibrateIfOn(30);
                    collectPoint(BallMass);
                }
                else if (BallMass == 1 && metal == 1.7f)
                {

                    particleCodeN(other.gameObject, 1);
                    VibrateIfOn(30);
                    collectPoint(BallMass);

                }
                else if (BallMass == 1 && metal == 1.8f)
                {
                    particleCodeN(other.gameObject, 2);
                    VibrateIfOn(40);
                    collectPoint(BallMass);

                }
                else if (BallMass == 1 && metal == 1.9f)
                {
                    particleCodeN(other.gameObject, 3);
                    VibrateIfOn(40);
                    collectPoint(BallMass);

                }
                else if (BallMass == 1 && metal == 1f && other.gameObject.GetComponent<objectScript>().CarUnqNo == 21)
                {
                    particleCodeN(other.gameObject, 13);
                    VibrateIfOn(30);
                    collectPoint(BallMass);

                }
                // Raised for every item in this range, whether or not an inner branch matched.
                PlayerPrefs.SetInt("Dest30It", PlayerPrefs.GetInt("Dest30It") + 1);
            }
            //tire collect
            else if (other.gameObject.tag == "SmI" && other.gameObject.GetComponent<objectScript>().BallMass == 2)
            {
                BallMass = other.gameObject.GetComponent<objectScript>().BallMass;
                metal = other.gameObject.GetComponent<objectScript>().metal;
                // Tires need myMass above 80. Below that nothing happens, including the Dest30It
                // count.
                if (myMass > 80)
                {
                    tmpMass += BallMass;
                    if (other.gameObject.tag == "SmI" && BallMass == 2 && metal == 1.6f)
                    {
                        particleCodeN(other.gameObject, 4);

                        VibrateIfOn(40);
                        collectPoint(BallMass);

                    }
                    else if (other.gameObject.tag == "SmI" && BallMass == 2 && metal == 1.0f)
                    {
                        if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 22)
                        {
                            particleCodeN(other.gameObject, 6);
                        }
                        else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 23)
                        {
                            particleCodeN(other.gameObject, 7);
                        }
                        else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 24)
                        {
                            particleCodeN(other.gameObject, 8);
                        }
                        else
                        {
                            particleCodeN(other.gameObject, 0);
                        }



                        VibrateIfOn(30);
                        collectPoint(BallMass);
                    }
                    else if (other.gameObject.tag == "SmI" && BallMass == 2 && metal == 1.5f)
                    {
                        // Metal 1.5 always uses wallParti child 0, placed inline without
                        // particleCodeN.
                        wallParti.transform.GetChild(0).transform.position = other.transform.position;
                        wallParti.transform.GetChild(0).transform.GetComponent<ParticleSystem>().Play();
                        other.gameObject.SetActive(false);
                        VibrateIfOn(30);
                        collectPoint(BallMass);
                    }
                    PlayerPrefs.SetInt("Dest30It", PlayerPrefs.GetInt("Dest30It") + 1);
                }

            }
            //Barel collect
            else if (other.gameObject.tag == "SmI" && other.gameObject.GetComponent<objectScript>().BallMass == 3)
            {
                BallMass = other.gameObject.GetComponent<objectScript>().BallMass;
                metal = other.gameObject.GetComponent<objectScript>().metal;
                // Barrels and cars need myMass above 180.
                if (myMass > 180)
                {
                    tmpMass += BallMass;
                    if (other.gameObject.tag == "SmI" && BallMass == 3 && metal == 2)
                    {
                        if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 26)
                        {
                            particleCodeN(other.gameObject, 3);
                        }
                        else
                        {
                            particleCodeN(other.gameObject, 0);
                        }
                        VibrateIfOn(10);
                        collectPoint(BallMass);
                    }
                    else if (other.gameObject.tag == "SmI" && BallMass == 3 && metal == 2.5f)
                    {
                        // Example: CarUnqNo 1 plays carParti child 0. carParti needs a child for
                        // every CarUnqNo in use.
                        carUID = other.transform.GetComponent<objectScript>().CarUnqNo - 1;
                        pos = other.transform.position;
                        carParti.transform.GetChild(carUID).transform.position = pos;
                        carParti.transform.GetChild(carUID).transform.GetComponent<ParticleSystem>().Play();
                        PlayerPrefs.SetInt("carDest", PlayerPrefs.GetInt("carDest") + 1);
                        other.transform.gameObject.SetActive(false);
                        cars.Enqueue(other.transform.gameObject);
                        VibrateIfOn(30);
                        collectPoint(BallMass);
                        // The crushed car is queued and reappears after 3 s through CarStart, which
                        // takes the cars back in the order they were crushed.
                        Invoke("CarStart", 3);
                    }
                    else if (other.gameObject.tag == "SmI" && BallMass == 3 && metal == 2.6f)
                    {
                        // Grenade.Explode receives the object, this ball and the mass. How the
                        // object is removed is left to Grenade.
                        other.gameObject.GetComponentInChildren<Grenade>().Explode(other.gameObject, transform.gameObject, BallMass);
                        VibrateIfOn(10);
                        collectPoint(BallMass);
                    }
                    PlayerPrefs.SetInt("Dest30It", PlayerPrefs.GetInt("Dest30It") + 1);
                }

            }
        }
        // Runs after every trigger entry, including ones that scored nothing, so a pending stage
        // change is picked up on the next contact.
        BallCamNSize(myMass);
    }
    #region destroyObject,Changing Speed,camera Pos , SizeUp

    private void BlastOfObj(int mass, GameObject target)
    {
        if (tmpSet.inst.accessModifier)
        {
            tmpMass += mass;
            PlayerPrefs.SetInt("Dest30It", PlayerPrefs.GetInt("Dest30It") + 1);
            // Every blast counts toward Dest30It, and only masses above 4 also count toward Hou50.
            if (mass > 4)
                PlayerPrefs.SetInt("Hou50", PlayerPrefs.GetInt("Hou50") + 1);
            target.GetComponentInChildren<Grenade>().Explode(target, transform.gameObject, mass);
            VibrateIfOn(60);
            collectPoint(mass);
        }
    }

    #endregion

    #region destroyMaterialAssigner
    //toggle Vibration
    private void VibrateIfOn(int milliseconds)
    {
        // A stored vibE of 1 turns vibration off. Any other value, including PlayerPrefs' default
        // of 0, vibrates.
        if (PlayerPrefs.GetInt("vibE") != 1)
        {
            Vibration.Vibrate(milliseconds);
        }
    }


    /// <summary>
    /// Moves wallParti child chNo to the object, plays it and disables the object.
    /// </summary>
    public void particleCodeN(GameObject other, int chNo)
    {
        pos = other.gameObject.transform.position;
        wallParti.transform.GetChild(chNo).transform.position = pos;
        wallParti.transform.GetChild(chNo).transform.GetComponent<ParticleSystem>().Play();
        other.gameObject.SetActive(false);
    }
    /// <summary>
    /// Same as particleCodeN, but uses Bound_wall children.
    /// </summary>
    public void particleCodeNW(GameObject other, int chNo)
    {
        pos = other.gameObject.transform.position;
        Bound_wall.transform.GetChild(chNo).transform.position = pos;
        Bound_wall.transform.GetChild(chNo).transform.GetComponent<ParticleSystem>().Play();
        other.gameObject.SetActive(false);
    }

    public void EnterTransExit(GameObject other, Material material)
    {
        // Includes a MeshRenderer on the object itself, so the root and every child mesh get the
        // same material.
        MeshRenderer[] childrenMesh = other.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < childrenMesh.Length; i++)
        {
            childrenMesh[i].material = material;
        }
    }

    private void CarStart()
    {
        // One Invoke is queued per crushed car, so each call takes out exactly one car, the
        // oldest.
        GameObject car = cars.Dequeue();
        // Cars with CarNo 20 stay disabled. Others go back to the pose stored at
        // tmpSet.inst.CarPosition/CarRotation[CarNo].
        if (car.transform.GetComponent<objectScript>().CarNo != 20)
        {
            int carIndex = car.transform.GetComponent<objectScript>().CarNo;
            car.transform.position = tmpSet.inst.CarPosition[carIndex];
            car.transform.rotation = tmpSet.inst.CarRotation[carIndex];

            car.SetActive(true);
        }
    }

    #endregion

    public void BoundwallPart(int no, GameObject collision)
    {

        // The burst is placed 3 units above the struck object.
        partPpos = new Vector3(collision.transform.position.x, collision.transform.position.y + 3, collision.transform.position.z);
        Bound_wall.transform.GetChild(no).transform.position = partPpos;
        Bound_wall.transform.GetChild(no).transform.GetComponent<ParticleSystem>().Play();
    }

    void OnTriggerExit(Collider other)
    {

        // Undoes the see-through swap from OnTriggerEnter, whatever the current mass is.
        if (other.gameObject.tag == "SmI" && other.gameObject.GetComponent<objectScript>().BallMass >= 4 && other.gameObject.name == "warehouse_Main")
        {
            EnterTransExit(other.gameObject, WareMain);
        }
        else if (other.gameObject.tag == "SmI" && other.gameObject.GetComponent<objectScript>().BallMass >= 4 && other.gameObject.name == "warehouse_Child")
        {
            EnterTransExit(other.gameObject, WareChild);
        }
        else if (other.gameObject.tag == "SmI" && other.gameObject.GetComponent<objectScript>().BallMass >= 4)
        {

            EnterTransExit(other.gameObject, Atlas_Matsl);
        }
        else if (other.gameObject.tag == "Stunt")
        {

            // Leaving a Stunt trigger sets speed and changeInSpeed to 40 for 1 s, shows the trail
            // and plays Bound_wall child 4 where the stunt sits. It then disables the stunt's
            // parent so the boost cannot be reused.
            speed = 40f;
            changeInSpeed = 40f;
            transform.GetChild(1).gameObject.SetActive(true);
            Bound_wall.transform.position = other.gameObject.transform.position;
            Bound_wall.transform.GetChild(4).GetComponent<ParticleSystem>().Play();
            Invoke("normalSPD", 1f);
            other.gameObject.transform.parent.gameObject.SetActive(false);



        }
    }

    private void normalSPD()
    {
        // Below mass 260, speed returns to 20. From 260 up it returns to 30, and in both cases
        // changeInSpeed becomes 30 and the trail is hidden.
        if (myMass < 260)
        {
            transform.GetChild(1).gameObject.SetActive(false);
            speed = 20f;
            changeInSpeed = 30f;


        }
        else
        {
            transform.GetChild(1).gameObject.SetActive(false);
            speed = 30f;
            changeInSpeed = 30f;



        }


    }

    #region BallandCameraSize
    /// <summary>
    /// Each call advances at most one stage, since only the branch matching ObjDiff can fire.
    /// Example: mass 170 at stage 0 moves to stage 1 with field of view 45, and the 47 step waits
    /// for the next trigger.
    /// </summary>
    private void BallCamNSize(int mass)
    {

        if (mass >= 80 && ObjDiff == 0)
        {
            BallANDC(45, mass);
        }
        else if (mass >= 160 && ObjDiff == 1)
        {
            BallANDC(47, mass);

        }
        else if ((mass >= 240) && ObjDiff == 2)
        {
            BallANDC(50, mass);

        }

        else if ((mass >= 320) && ObjDiff == 3)
        {
            BallANDC(52, mass);


        }

        else if ((mass >= 400) && ObjDiff == 4)
        {
            BallANDC(58, mass);


        }
        else if ((mass >= 550) && ObjDiff == 5)
        {
            BallANDC(62, mass);

        }
        else if ((mass >= 675) && ObjDiff == 6)
        {
            BallANDC(65, mass);

        }
        else if ((mass >= 850) && ObjDiff == 7)
        {
            BallANDC(70, mass);
        }

    }

    /// <summary>
    /// ObjDiff is incremented before incrLocSc runs, so incrLocSc receives the new stage and
    /// compares against step - 1.
    /// </summary>
    public void BallANDC(float fieldOfView, int mass)
    {
        // Raised first, so the next BallCamNSize checks the next threshold and this stage cannot
        // fire twice.
        ObjDiff++;
        // In sState mode, speed is reset to 20 and changeInLpeed is set. Otherwise changeInSpeed
        // grows by 0.5 per stage.
        if (sState)
        {
            changeInLpeed = 30f;
            speed = 20f;
        }
        else { changeInSpeed = changeInSpeed + 0.5f; }
        targetFieldOfView = fieldOfView;
        incrLocSc(mass, ObjDiff, this.transform.gameObject);

    }

    //IncreaseBallScale
    public void incrLocSc(int mass, int step, GameObject ball)
    {
        // The stage index here is one behind step. For example, mass 240 entering with ObjDiff 2
        // arrives as step 3, so step - 1 is 2, the ball grows by 11 and the shadow by 2.4.
        if ((mass >= 80 && (step - 1) == 0) || (mass >= 160 && (step - 1) == 1))
        {
            // Stages 0 and 1 grow the ball by 4 and the shadow by 0.8.
            ShadowSizeP = 0.8f;
            incrBallScale(4, ball);

        }
        else if ((mass >= 240 && (step - 1) == 2))
        {
            ShadowSizeP = 2.4f;
            incrBallScale(11, ball);

        }

        else if (((mass >= 320 && (step - 1) == 3)) || (mass >= 400 && (step - 1) == 4))
        {
            // Stages 3 and 4 grow the ball by 8.5 and the shadow by 1.8.
            ShadowSizeP = 1.8f;
            incrBallScale(8.5f, ball);

        }

        else if ((mass >= 550 && (step - 1) == 5) || (((mass >= 675 && (step - 1) == 6)) || (mass >= 850 && (step - 1) == 7)))
        {
            ShadowSizeP = 1.5f;
            // Stages 5 to 7 grow the shadow by 1.5. Reaching 850 at stage 7 grows the ball by 7,
            // and the earlier stages grow it by 5.
            if (mass >= 850)
                incrBallScale(7f, ball);
            else
                incrBallScale(5, ball);
        }
    }


    public void incrBallScale(float size, GameObject ball)
    {
        // AI balls only get an immediate scale change. The player also gets the label, shadow,
        // camera, particle, skid and trail updates.
        if (ball.tag != "AiB")
        {

            // From mass 850 up, the label reads "Max Size!" and the counter stops rising. In both
            // cases stopSizeup hides it after 1 s.
            if (myMass < 850)
            {
                sizeUpCounter++;
                sizeUp.gameObject.SetActive(true);
                sizeUp.text = "Size Up " + sizeUpCounter + "+";
                sizeUp.GetComponent<Animation>().Play();
                Invoke("stopSizeup", 1f);
            }
            else
            {
                sizeUp.gameObject.SetActive(true);
                sizeUp.text = "Max Size!";
                sizeUp.GetComponent<Animation>().Play();
                Invoke("stopSizeup", 1f);
            }

            // The new target is the current scale plus size on each axis. If an earlier LerpBall
            // has not finished, the target builds on the partly grown scale.
            ballLocScale = ball.transform.localScale;
            ballLocScale = new Vector3(ballLocScale.x + size, ballLocScale.y + size, ballLocScale.z + size);
            Vector3 shadowTmp = playerShadow.transform.localScale;

            playerShadow.transform.localScale = new Vector3(shadowTmp.x + ShadowSizeP, shadowTmp.y + ShadowSizeP, shadowTmp.z + ShadowSizeP);
            StartCoroutine(LerpBall());
            cameraDis();
            Invoke("incrParticleSize", 3f);
            // Skid width grows by size minus 0.5, so a growth of 4 adds 3.5.
            Skidmarks.instab.MARK_WIDTH += size - 0.5f;

            // Trail width grows by 5 with every size-up.
            transform.GetChild(1).gameObject.GetComponent<TrailRenderer>().widthMultiplier += 5f;
        }
        else
        {
            // AI balls snap to the new scale with no easing.
            aiLocScale = ball.transform.localScale;
            aiLocScale.x += size;
            aiLocScale.y += size;
            aiLocScale.z += size;
            ball.transform.localScale = aiLocScale;
        }
    }

    /// <summary>
    /// Enlarges Bound_wall children 0, 1 and 2 in turn, one per size-up, and then stops at 3. Child
    /// 3 is used for the rival-ball burst in AiKillScore and is never scaled here.
    /// </summary>
    public void incrParticleSize()
    {
        if (partSc != 3)
        {
            partLocScale = Bound_wall.transform.GetChild(partSc).localScale;
            partLocScale.x += 1;
            partLocScale.y += 1;
            partLocScale.z += 1;
            Bound_wall.transform.GetChild(partSc).localScale = partLocScale;
            // Once partSc reaches 3, later calls do nothing.
            partSc++;
        }
    }

    #endregion

    #endregion

    #region PointCut_new
    public void collectPoint(int pointNo)
    {
        // Range with int bounds excludes 10, so PointCollector needs at least ten children,
        // numbered 0 to 9.
        int rnd = UnityEngine.Random.Range(0, 10);

        // Gains of 15 or more pop large, at scale 3 and height 70, with the InAirClrCh clip.
        // Smaller gains start at scale 0 and height 140 with the PointCollector clip.
        if (pointNo >= 15)
        {
            PointCollector.transform.GetChild(rnd).GetComponent<Text>().color = new Color(255, 0, 248);
            PointCollector.transform.GetChild(rnd).GetComponent<Text>().text = "+" + pointNo;
            PointCollector.transform.GetChild(rnd).GetComponent<RectTransform>().localScale = new Vector3(3, 3, 3);
            PointCollector.transform.GetChild(rnd).GetComponent<RectTransform>().localPosition = new Vector3(0, 70, 0);
            PointCollector.transform.GetChild(rnd).GetComponent<Animation>().Play("InAirClrCh");

        }
        else
        {
            PointCollector.transform.GetChild(rnd).GetComponent<Text>().color = new Color(255, 255, 255);
            PointCollector.transform.GetChild(rnd).GetComponent<Text>().text = "+" + pointNo;
            PointCollector.transform.GetChild(rnd).GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
            PointCollector.transform.GetChild(rnd).GetComponent<RectTransform>().localPosition = new Vector3(0, 140, 0);
            PointCollector.transform.GetChild(rnd).GetComponent<Animation>().Play("PointCollector");
        }

    }
    #endregion


    /// <summary>
    /// Every size-up moves the FollowP offset 1 unit up and 1 unit back, where back depends on the
    /// heading in playerNcamRD. Example: heading 0 turns offset (0,10,−10) into (0,11,−11).
    /// </summary>
    private void cameraDis()
    {

        if (FollowP.instance.playerNcamRD == 0)
        {
            newCamPOs = new Vector3(newCamPOs.x, newCamPOs.y + 5, newCamPOs.z - 5);
            CM.GetComponent<FollowP>().offset = new Vector3(CM.GetComponent<FollowP>().offset.x, CM.GetComponent<FollowP>().offset.y + 1, CM.GetComponent<FollowP>().offset.z - 1);

        }
        else if (FollowP.instance.playerNcamRD == 1)
        {
            newCamPOs = new Vector3(newCamPOs.x, newCamPOs.y + 5, newCamPOs.z + 5);
            CM.GetComponent<FollowP>().offset = new Vector3(CM.GetComponent<FollowP>().offset.x, CM.GetComponent<FollowP>().offset.y + 1, CM.GetComponent<FollowP>().offset.z + 1);



        }
        else if (FollowP.instance.playerNcamRD == 2)
        {
            newCamPOs = new Vector3(newCamPOs.x - 5, newCamPOs.y + 5, newCamPOs.z);
            CM.GetComponent<FollowP>().offset = new Vector3(CM.GetComponent<FollowP>().offset.x - 1, CM.GetComponent<FollowP>().offset.y + 1, CM.GetComponent<FollowP>().offset.z);



        }
        else if (FollowP.instance.playerNcamRD == 3)
        {
            newCamPOs = new Vector3(newCamPOs.x + 5, newCamPOs.y + 5, newCamPOs.z);
            CM.GetComponent<FollowP>().offset = new Vector3(CM.GetComponent<FollowP>().offset.x + 1, CM.GetComponent<FollowP>().offset.y + 1, CM.GetComponent<FollowP>().offset.z);



        }
    }

    /// <summary>
    /// Called through Invoke one second after each size-up label is shown.
    /// </summary>
    private void stopSizeup()
    {
        sizeUp.gameObject.SetActive(false);
    }
}
