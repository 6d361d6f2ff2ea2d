/*
 * Drives one computer-controlled rolling ball that grows by swallowing objects and can knock out
 * the player. StartGame must be called first. It picks a starting target, a name, a skin and
 * NavMeshAgent speeds, and sets aiStarted so that Update begins steering by the behaviour in
 * typeOFA: chasing small objects through FindTarget and ChooseTarget, chasing the player when
 * heavy enough through findPlayerTarget, or cycling patrol waypoints. Trigger and collision
 * callbacks turn contact into points. Each gain goes straight into tmpMassI and also into
 * tmpAiMass, which ScoreMeter drains one point at a time into AiMass. AiMass in turn decides what
 * can be eaten and when BallCamNSize grows the ball. A player knockout darkens and blinks the
 * player and restores it three seconds later, with shared state kept on the tmpSet and ballControl
 * singletons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class AiBehave : MonoBehaviour
{
    /// <summary>
    /// Materials handed to ballControl.insta.EnterTransExit. Trans_Manual, WareTrans and WareChildT
    /// are used when the ball enters a large object in OnTriggerEnter. Atlas_Matsl, WareMain and
    /// WareChild are used when it leaves in OnTriggerExit.
    /// </summary>
    public Material Atlas_Matsl, Trans_Manual, WareMain, WareTrans, WareChild, WareChildT;
    /// <summary>
    /// myNo indexes tmpSet.inst.ListObj for the first target, is passed to AInameChoser, and picks
    /// the patrol path in selectPathForAI, where only 0 to 3 are mapped.
    /// </summary>
    public int myNo;
    public string ainame;
    public TextMesh AinAm;
    public static AiBehave instance;
    /// <summary>
    /// Cached in Awake; every steering call and the speed settings in StartGame and MyLevelUp go
    /// through it.
    /// </summary>
    NavMeshAgent nav;
    GameObject AiPS;
    /// <summary>
    /// Last read mass of the player, refreshed on each collision with the player and on each
    /// findPlayerTarget call.
    /// </summary>
    int playerMass;
    /// <summary>
    /// The player knocked out most recently; blinkObj and RespawnPlayer act on it until the respawn
    /// finishes.
    /// </summary>
    GameObject player;
    public Transform[] points;
    /// <summary>
    /// Index of the next waypoint in points; findPatrollingPath advances it modulo the path length.
    /// </summary>
    private int destPoint;
    int destPoint1;
    /// <summary>
    /// ShadowA is the visible skin that spins, scales with the ball and holds the skin effect
    /// children; MyCrown grows with each growth step.
    /// </summary>
    public GameObject ShadowA, MyCrown;
    List<string> AiBehaviour = new List<string>()
    {
        "Normal",
        "Search",
        "Petrol"
    };
    /// <summary>
    /// Compared with the ai_type values Normal, Search and Petrol to choose the steering behaviour.
    /// </summary>
    public int typeOFA;
    GameObject[] particle;
    public GameObject wallParti,carParti;
    /// <summary>
    /// Hidden cars waiting to be restored. Each Invoke of CarStart dequeues one, and since every
    /// delay is three seconds, the cars come back in the order they were eaten.
    /// </summary>
    Queue<GameObject> cars = new Queue<GameObject>();
    int carUID;

    public Transform TargetT;
    Vector3 ballLocScale;
    /// <summary>
    /// Edible candidates from the latest FindTarget sphere query; ChooseTarget picks from it at
    /// random.
    /// </summary>
    public List<GameObject> filterC = new List<GameObject>();
    /// <summary>
    /// Mass that rises only through ScoreMeter and decides knockouts, what can be eaten and the
    /// growth steps.
    /// </summary>
    public int AiMass;
    /// <summary>
    /// Points earned but not yet moved into AiMass. A value above zero means a ScoreMeter chain is
    /// already running, so callers only add to it.
    /// </summary>
    int tmpAiMass;
    /// <summary>
    /// Running total of points, added in full at once. Small pickups also add the BonusAi setting
    /// here, but not to tmpAiMass.
    /// </summary>
    public int tmpMassI;
    /// <summary>
    /// Number of growth steps taken so far, from 0 to 6; BallCamNSize requires it to match each
    /// mass threshold in turn.
    /// </summary>
    int ObjDiff;
    float A_spd = 10;
    /// <summary>
    /// Current search radius for FindTarget. StartGame sets it and failed searches widen it, and
    /// nothing in this class lowers it again.
    /// </summary>
    public float radiusA;
    Quaternion rot;
    Vector3 pos;

    Rigidbody rb;
    int BallMass;
    float metal;
    bool CamareStatus;
    public Rect rect;
    public Texture main;
    public Texture[] textue1;
    public GUIStyle textNcolor;
    public float angleTR;
    float XII, YII;
    public Color[] clr;
    int colorNo;
    /// <summary>
    /// Index of the ShadowA child that shows a skin's extra effect; 7 means none is enabled.
    /// </summary>
    int set_AI_style;
    public int MySkin_Effect;
    /// <summary>
    /// Set by StartGame; until then Update does nothing.
    /// </summary>
    bool aiStarted;
    int Bmk;
    /// <summary>
    /// Blink tick counter. It is never reset, so a later blink starts on whichever color the parity
    /// of the count gives.
    /// </summary>
    int blinkCount;
    /// <summary>
    /// The player's own material, saved before the black one is put on and restored in
    /// RespawnPlayer.
    /// </summary>
    Material playerMaterial;
    /// <summary>
    /// Caching the agent here lets StartGame and the target searches use nav directly.
    /// </summary>
    void Awake()
    {
        nav = GetComponent<NavMeshAgent>();
    }
    public string ObjectNameHit;
    public void StartGame()
    {
        aiStarted = true;
        colorNo = Random.Range(0, clr.Length);
        // The first target is the object in tmpSet.inst.ListObj at this ball's number.
        TargetT = tmpSet.inst.ListObj[myNo].transform;
        rb = transform.GetComponent<Rigidbody>();
        particle = new GameObject[5];
        // Opens OnTriggerEnter, which ignores every contact until this flag is set.
        tmpSet.inst.accessM4Ai = true;

        radiusA = 20;
        if (typeOFA == (int)ai_type.Normal)
        {
            FindTarget();
        }
        else if (typeOFA == (int)ai_type.Search)
        {
            findPlayerTarget();
        }
        // A Petrol rival keeps a route that a level-up gave it; otherwise its number picks one.
        else if (typeOFA == (int)ai_type.Petrol && points.Length == 0)
        {
            selectPathForAI(myNo);
        }
        NameAi();
        MyCrown.transform.GetChild(0).name = ainame;
        LevelWiseSkin();
        // Agent speeds come from PlayerPrefs, where MyLevelUp stores its raised values. At XP
        // level 0 they are reset to 20, 120 and 8. At other levels a stored speed of 0, meaning
        // nothing has been saved yet, falls back to those same numbers.
        if (PlayerPrefs.GetInt("MyCurretXP_LVL") == 0)
        {
            PlayerPrefs.SetFloat("Ai_Speed", 20);
            PlayerPrefs.SetFloat("Ai_Aspeed", 120);
            PlayerPrefs.SetFloat("Ai_Accele", 8);
            nav.speed = PlayerPrefs.GetFloat("Ai_Speed");
            nav.angularSpeed = PlayerPrefs.GetFloat("Ai_Aspeed");
            nav.acceleration = PlayerPrefs.GetFloat("Ai_Accele");
        }
        else
        {
            nav.speed = PlayerPrefs.GetFloat("Ai_Speed");
            nav.angularSpeed = PlayerPrefs.GetFloat("Ai_Aspeed");
            nav.acceleration = PlayerPrefs.GetFloat("Ai_Accele");
            if (nav.speed == 0)
            {
                nav.speed = 20;
                nav.angularSpeed = 120;
                nav.acceleration = 8;
            }
        }
        // tmpAiMass is normally 0 here, so this first run waits one tick and ends.
        StartCoroutine(ScoreMeter());
    }
    /// <summary>
    /// Moves one pending point into AiMass per tick of at least 0.01 seconds, each tick starting a
    /// fresh coroutine, until tmpAiMass reaches 0. For example, 15 pending points take 15 ticks.
    /// Callers start it only when tmpAiMass was 0 or less before adding, so a single chain drains
    /// the total.
    /// </summary>
    IEnumerator ScoreMeter()
    {
        yield return new WaitForSeconds(0.01f);
        if (tmpAiMass > 0)
        {
            AiMass++;
            tmpAiMass--;
            StartCoroutine(ScoreMeter());
        }
    }
    /// <summary>
    /// The shown name is read back from the object after AInameChoser has run, so it is whatever
    /// name that call leaves on the object. The label's parent keeps its x tilt and takes its y
    /// turn from FollowP.instance.AiNMDir.
    /// </summary>
    void NameAi()
    {
        tmpSet.inst.AInameChoser(myNo,this.gameObject);
        ainame = this.gameObject.name;
        AinAm.text = ainame;
        AinAm.gameObject.transform.parent.rotation = Quaternion.Euler(AinAm.gameObject.transform.parent.rotation.eulerAngles.x, FollowP.instance.AiNMDir, 0);
    }
    /// <summary>
    /// Picks a skin index by the player's rank from MyRank_ICN. Below 3 it is 0 to 5. Below 5 it is
    /// one of six slots: the first is a random 0 to 6 and the rest are 9, 11, 13, 14 and 15, so
    /// each slot has one chance in six. Below 7 it is one of three bands, 0 to 5, 7 to 11 or 13 to
    /// 19, since integer Random.Range excludes its top. Otherwise it is any index of
    /// All_Ball_Sin_Mat.
    /// </summary>
    void LevelWiseSkin()
    {
        if (PlayerPrefs.GetInt("MyRank_ICN") < 3)
        {
            int k = Random.Range(0, 6);
            ChangeAISkin(k);
        }
        else if (PlayerPrefs.GetInt("MyRank_ICN") < 5)
        {
            int k = Random.Range(0, 7);
            int[] a = new int[]
            {
                k,
                9,
                11,
                13,
                14,
                15
            };
            k = Random.Range(0, a.Length);
            ChangeAISkin(a[k]);
        }
        else if (PlayerPrefs.GetInt("MyRank_ICN") < 7)
        {
            int normal = Random.Range(0, 6);
            int mid = Random.Range(7, 12);
            int hard = Random.Range(13, 20);
            int[] levelSkin = new int[]
            {
                normal,
                mid,
                hard

            };
            normal = Random.Range(0, levelSkin.Length);
            ChangeAISkin( levelSkin[normal]);
        }
        else
        {
           int skin = Random.Range(0, tmpSet.inst.All_Ball_Sin_Mat.Length);
           ChangeAISkin(skin);
        }
    }

  
  /// <summary>
  /// Stores the skin index and maps it to an effect child of ShadowA: 6, 21 and 23 give child 4, 12
  /// gives 1, 7 gives 3, 8 gives 2, 22 gives 0, and every other index gives 7, meaning none. It
  /// then puts the skin texture on ShadowA. The loop only matches when skinNo is in range;
  /// otherwise set_AI_style keeps its earlier value.
  /// </summary>
  void ChangeAISkin(int skinNo)
  {

        MySkin_Effect = skinNo;
        for (int i = 0; i < tmpSet.inst.All_Ball_Sin_Mat.Length; i++)
        {
            if (i == skinNo)
            {
                if (i == 6 || i == 21 || i == 23)
                {
                    set_AI_style = 4;
                }
                else if (i == 12)
                {
                    set_AI_style = 1;
                }
                else if (i == 7)
                {
                    set_AI_style = 3;
                }
                else if (i == 8)
                {
                    set_AI_style = 2;
                }
                else if (i == 22)
                {
                   set_AI_style = 0;
                }
                else
                {
                  set_AI_style = 7;
                }
            }
        }
        // skinNo must be a valid index into All_Ball_Sin_Mat, or this line throws.
        ShadowA.transform.GetComponent<MeshRenderer>().material.mainTexture = tmpSet.inst.All_Ball_Sin_Mat[skinNo];

        // The effect child is turned on and textured only if skinNo also appears in
        // tmpSet.inst.selected_skin. For example, skin 21 gives style 4, so child 4 shows only if
        // 21 is listed there.
        for (int i = 0; i < tmpSet.inst.selected_skin.Length; i++)
        {
            if(set_AI_style != 7 && tmpSet.inst.selected_skin[i] == skinNo)
            {
                ShadowA.transform.GetChild(set_AI_style).gameObject.SetActive(true);
                ShadowA.transform.GetChild(set_AI_style).GetComponent<MeshRenderer>().material.mainTexture = tmpSet.inst.All_Ball_Sin_Mat[skinNo];
            }
        }
  }
        
    /// <summary>
    /// Steering runs only after StartGame and while CanvasController.instant.canvasState is true;
    /// ShadowA spins 4.5 degrees about its forward axis each frame.
    /// </summary>
    void Update()
    {
        if (aiStarted)
        {
            if (CanvasController.instant.canvasState)
            {
                ShadowA.transform.Rotate(Vector3.forward * 4.5f);

                #region ai Behaviour
                if (typeOFA == (int)ai_type.Normal)
                {
                    // A Normal ball picks a new target as soon as its current one is switched off,
                    // for example after being eaten.
                    if (!TargetT.gameObject.activeSelf)
                    {
                        FindTarget();
                    }
                }
                else if (typeOFA == (int)ai_type.Search)
                {
                    if (TargetT == null || !TargetT.gameObject.activeSelf)
                    {
                        // With no live target, a Search ball looks for the player only while
                        // TargetSearch reports dista under area; otherwise it keeps its last
                        // destination.
                        if (TargetSearch.instance.dista < TargetSearch.instance.area)
                        {
                            findPlayerTarget();
                        }
                    }
                    else if (TargetT.gameObject.activeSelf)
                    {
                        // Once it has arrived within 0.05 of its destination it looks again, since
                        // the player may have moved.
                        if (nav.remainingDistance < 0.05f)
                        {
                            findPlayerTarget();
                        }
                    }
                }
                else if (typeOFA == (int)ai_type.Petrol)
                {
                    // pathPending is checked first because remainingDistance is not meaningful
                    // while a path is still being computed. Within 0.5 of a waypoint, the next one
                    // is set.
                    if (!nav.pathPending)
                    {
                        if (nav.remainingDistance < 0.5f)
                        {
                            findPatrollingPath();
                        }
                    }
                }
                #endregion
            }

        }
    }

    /// <summary>
    /// Only when ShadowA's followTo.MatStatus is set do boundary objects with BallMass 200, 201 or
    /// 202 play BoundwallPart effect 0, 1 or 2. Any SmI with BallMass 200 or more then vibrates for
    /// 50 ms.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (ShadowA.GetComponent<followTo>().MatStatus)
        {
            if (collision.gameObject.tag.Equals("SmI") && collision.gameObject.GetComponent<objectScript>().BallMass >= 200)
            {
                if (collision.gameObject.GetComponent<objectScript>().BallMass == 200)
                {
                    ballControl.insta.BoundwallPart(0, collision.gameObject);
                }
                else if (collision.gameObject.GetComponent<objectScript>().BallMass == 201)
                {
                    ballControl.insta.BoundwallPart(1, collision.gameObject);
                }
                else if (collision.gameObject.GetComponent<objectScript>().BallMass == 202)
                {
                    ballControl.insta.BoundwallPart(2, collision.gameObject);
                }
                Vibration.Vibrate(50);
            }
        }
        // The AI knocks out the player when its mass is above a threshold that the player's mass
        // is below. For example, player 150 and AI 170 fail the 80 test, because 150 is not below
        // 80, and pass the 160 test, scoring 10. A player at 90 and an AI at 150 share a band, so
        // nothing happens. A mass equal to a threshold never counts, because both comparisons are
        // strict. Above 800, the AI only needs more mass than the player.
        if (collision.gameObject.CompareTag("Player"))
        {
            playerMass = collision.gameObject.GetComponent<ballControl>().myMass;
            if (playerMass < 80 && AiMass > 80)
            {
                DestroyPlayer(collision.gameObject, 15);
            }
            else if (playerMass < 160 && AiMass > 160)
            {
                DestroyPlayer(collision.gameObject, 10);
            }
            else if (playerMass < 240 && AiMass > 240)
            {
                DestroyPlayer(collision.gameObject, 25);
            }
            else if (playerMass < 320 && AiMass > 320)
            {
                DestroyPlayer(collision.gameObject, 25);
            }
            else if (playerMass < 400 && AiMass > 400)
            {
                DestroyPlayer(collision.gameObject, 35);
            }
            else if (playerMass < 550 && AiMass > 550)
            {
                DestroyPlayer(collision.gameObject, 35);
            }
            else if (playerMass < 675 && AiMass > 675)
            {
                DestroyPlayer(collision.gameObject, 40);
            }
            else if (playerMass < 800 && AiMass > 800)
            {
                DestroyPlayer(collision.gameObject, 40);
            }
            else if (playerMass > 800 && playerMass < AiMass)
            {
                DestroyPlayer(collision.gameObject, 40);
            }
        }
    }
    /// <summary>
    /// Queues killPoints the same way as pickups and clears tmpSet.inst.accessModifier, which
    /// RespawnPlayer sets again. It also retags the player Dummy, so further collisions fail the
    /// Player tag check until the tag is restored.
    /// </summary>
    void DestroyPlayer(GameObject other, int killPoints)
    {
        tmpMassI += killPoints;

        if (tmpAiMass <= 0)
        {
            tmpAiMass += killPoints;
            StartCoroutine(ScoreMeter());
        }
        else
        {
            tmpAiMass += killPoints;
        }
        tmpSet.inst.accessModifier = false;
        Vibration.Vibrate(100);
        player = other;
        player.tag = "Dummy";
        RespawnAnima();
    }
    /// <summary>
    /// Shows the respawn UI with a 4 second counter and marks the player inactive in tmpSet. It
    /// saves the player's material and swaps in ballControl's Black one, then blinks every 0.1 s
    /// and respawns after 3 s.
    /// </summary>
    void RespawnAnima()
    {
        tmpSet.inst.reSp_msg_TX.gameObject.SetActive(true);
        tmpSet.inst.destroy_TX.gameObject.SetActive(true);
        tmpSet.inst.enemy_nm_TX.text = transform.name;
        tmpSet.inst.enemy_nm_TX.gameObject.SetActive(true);
        CanvasController.instant.ORDER(true);
        tmpSet.inst.panelTrans.SetActive(true);
        tmpSet.inst.counter = 4f;
        tmpSet.inst.timer = 1;
        tmpSet.inst.FillImage.gameObject.SetActive(true);
        tmpSet.inst.Respawn_Time_Tx.gameObject.SetActive(true);
        tmpSet.inst.playerActiveState = false;
        playerMaterial = player.GetComponent<MeshRenderer>().material;
        player.GetComponent<MeshRenderer>().material = player.GetComponent<ballControl>().Black;
        InvokeRepeating("blinkObj", 0.1f, 0.1f);
        Invoke("RespawnPlayer", 3);
    }
    /// <summary>
    /// Alternates the color of the Black material on even and odd ticks; because the player wears
    /// that material, the ball flashes.
    /// </summary>
    void blinkObj()
    {
        if (blinkCount % 2 == 0)
        {
            player.GetComponent<ballControl>().Black.color = new Color(255, 255, 255);
        }
        else
        {
            player.GetComponent<ballControl>().Black.color = new Color(0, 0, 0);
        }
        blinkCount++;
    }
    /// <summary>
    /// Undoes RespawnAnima: it stops blinking, restores the saved material and the Player tag, and
    /// sets accessModifier again.
    /// </summary>
    void RespawnPlayer()
    {
        CancelInvoke("blinkObj");
        player.GetComponent<MeshRenderer>().material = playerMaterial;
        player.tag = "Player";
        CanvasController.instant.ORDER(false);
        tmpSet.inst.accessModifier = true;
    }

    /// <summary>
    /// Handles each SmI object the ball touches, split by objectScript.BallMass. At 4 and above the
    /// object is large: it turns see-through or gets blasted. At 0 to 1 it is always eaten, at 2 it
    /// needs AiMass over 60, and at 3 it needs AiMass over 120.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (tmpSet.inst.accessM4Ai)
        {
            if (other.gameObject.tag.Equals("SmI") && other.gameObject.GetComponent<objectScript>().BallMass >= 4)
            {
                // Below 320 mass the warehouses cannot be eaten. The ball rolls through them, with
                // the see-through material applied only when MatStatus is set.
                if (AiMass < 320 && other.gameObject.name == "warehouse_Main")
                {
                    if (ShadowA.GetComponent<followTo>().MatStatus)
                    {
                        ballControl.insta.EnterTransExit(other.gameObject, WareTrans);
                    }
                    if (typeOFA == (int)ai_type.Normal)
                    {
                        FindTarget();
                    }
                    else if (typeOFA == (int)ai_type.Search)
                    {
                        findPlayerTarget();
                    }
                }
                else if (AiMass < 320 && other.gameObject.name == "warehouse_Child")
                {
                    if (ShadowA.GetComponent<followTo>().MatStatus)
                    {
                        ballControl.insta.EnterTransExit(other.gameObject, WareChildT);
                    }
                    if (typeOFA == (int)ai_type.Normal)
                    {
                        FindTarget();
                    }
                    else if (typeOFA == (int)ai_type.Search)
                    {
                        findPlayerTarget();
                    }
                }
                else
                {
                    // Each test pairs an AiMass floor with a BallMass and metal value, and the
                    // first test that matches blasts the object. For example, AiMass 420 with
                    // BallMass 5 and metal 4 fails the 320 test and passes the 400 one. AiMass 420
                    // with BallMass 15 and metal 7 matches no test, so the object only turns
                    // see-through.
                    BallMass = other.gameObject.GetComponent<objectScript>().BallMass;
                    metal = other.gameObject.GetComponent<objectScript>().metal;

                    if (AiMass < 320)
                    {
                        if (ShadowA.GetComponent<followTo>().MatStatus)
                        {
                            ballControl.insta.EnterTransExit(other.gameObject, Trans_Manual);
                        }
                    }
                    else if (AiMass >= 320 && ((BallMass == 4 || BallMass == 6) && metal == 3f))
                    {
                        BlastCodeNAI(other.gameObject, BallMass);
                    }
                    else if (AiMass >= 400 && ((BallMass == 5 || BallMass == 6 || BallMass == 8) && metal == 4f))
                    {
                        BlastCodeNAI(other.gameObject, BallMass);
                    }
                    else if (AiMass >= 450 && BallMass == 9 && metal == 5f)
                    {
                        BlastCodeNAI(other.gameObject, BallMass);
                    }
                    else if (AiMass >= 550 && (BallMass == 7 && metal == 4f))
                    {
                        BlastCodeNAI(other.gameObject, BallMass);
                    }
                    else if (AiMass >= 600 && ((BallMass == 10 || BallMass == 12) && (metal == 5f || metal == 5.5f)))
                    {
                        BlastCodeNAI(other.gameObject, BallMass);
                    }
                    else if (AiMass >= 450 && (BallMass >= 11 && BallMass <= 13) && metal == 6f)
                    {
                        BlastCodeNAI(other.gameObject, BallMass);
                    }
                    else if ((AiMass >= 650 || AiMass >= 350) && (BallMass >= 11 && BallMass <= 14) && metal == 7f)
                    {
                        BlastCodeNAI(other.gameObject, BallMass);
                    }
                    else if (AiMass >= 800 && BallMass == 15 && metal == 7f)
                    {
                        BlastCodeNAI(other.gameObject, BallMass);
                    }
                    else
                    {
                        if (ShadowA.GetComponent<followTo>().MatStatus)
                        {
                            ballControl.insta.EnterTransExit(other.gameObject, Trans_Manual);
                        }

                    }
                    // Every large-object contact ends with a fresh target choice.
                    if (typeOFA == (int)ai_type.Normal)
                    {
                        FindTarget();
                    }
                    else if (typeOFA == (int)ai_type.Search)
                    {
                        findPlayerTarget();
                    }
                }

            }
            else if (other.gameObject.tag.Equals("SmI") && other.gameObject.GetComponent<objectScript>().BallMass >= 0 && other.gameObject.GetComponent<objectScript>().BallMass <= 1)
            {
                // Small pickups count at once. BallMass plus the BonusAi setting goes into
                // tmpMassI, but only BallMass into tmpAiMass, so a BallMass 0 item adds nothing to
                // AiMass.
                BallMass = other.gameObject.GetComponent<objectScript>().BallMass;
                metal = other.gameObject.GetComponent<objectScript>().metal;
                tmpMassI += other.gameObject.GetComponent<objectScript>().BallMass;
                tmpMassI += PlayerPrefs.GetInt("BonusAi");
                if (tmpAiMass <= 0)
                {
                    tmpAiMass += other.gameObject.GetComponent<objectScript>().BallMass;

                    StartCoroutine(ScoreMeter());
                }
                else
                {
                    tmpAiMass += other.gameObject.GetComponent<objectScript>().BallMass;
                }
                // Eaten objects leave the candidate list so ChooseTarget cannot send the ball back
                // to them.
                filterC.Remove(other.gameObject);
                // The effect played depends on metal and CarUnqNo, and all these calls run only
                // when MatStatus is set.
                if (ShadowA.GetComponent<followTo>().MatStatus)
                {
                    if (other.gameObject.tag.Equals("SmI") && BallMass == 1 && (metal == 0))
                    {
                        if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 27)
                        {
                            ballControl.insta.particleCodeN(other.gameObject, 15);
                        }
                        else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 21)
                        {
                            ballControl.insta.particleCodeN(other.gameObject, 5);
                        }
                        else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 22)
                        {
                            ballControl.insta.particleCodeN(other.gameObject, 9);
                        }
                        else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 23)
                        {
                            ballControl.insta.particleCodeN(other.gameObject, 10);
                        }
                        else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 24)
                        {
                            ballControl.insta.particleCodeN(other.gameObject, 11);
                        }
                        else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 25)
                        {
                            ballControl.insta.particleCodeN(other.gameObject, 12);
                        }
                        else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 26)
                        {
                            ballControl.insta.particleCodeN(other.gameObject, 3);
                        }
                        else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 28)
                        {
                            ballControl.insta.particleCodeN(other.gameObject, 16);
                        }
                        else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 31)
                        {
                            ballControl.insta.particleCodeNW(other.gameObject, 5);
                        }
                        else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 32)
                        {
                            ballControl.insta.particleCodeNW(other.gameObject, 6);
                        }
                        else
                        {
                            ballControl.insta.particleCodeN(other.gameObject, 0);
                        }
                    }
                    else if (other.gameObject.tag.Equals("SmI") && BallMass == 1 && metal == 0.5f)
                    {
                        if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 41)
                        {
                            ballControl.insta.particleCodeNW(other.gameObject, 7);
                        }
                        else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 42)
                        {
                            ballControl.insta.particleCodeNW(other.gameObject, 8);
                        }
                    }
                    else if (BallMass == 1 && metal == 1.7f)
                    {
                        ballControl.insta.particleCodeN(other.gameObject, 1);
                    }
                    else if (BallMass == 1 && metal == 1.8f)
                    {
                        ballControl.insta.particleCodeN(other.gameObject, 2);
                    }
                    else if (BallMass == 1 && metal == 1.9f)
                    {
                        ballControl.insta.particleCodeN(other.gameObject, 3);
                    }
                    else if (BallMass == 1 && (metal == 1f && other.gameObject.GetComponent<objectScript>().CarUnqNo == 21))
                    {
                        ballControl.insta.particleCodeN(other.gameObject, 13);
                    }
                }
            }
            else if (other.gameObject.tag.Equals("SmI") && other.gameObject.GetComponent<objectScript>().BallMass == 2)
            {
                BallMass = other.gameObject.GetComponent<objectScript>().BallMass;
                metal = other.gameObject.GetComponent<objectScript>().metal;
                // BallMass 2 objects are ignored entirely until AiMass is above 60.
                if (AiMass > 60)
                {
                    tmpMassI += other.gameObject.GetComponent<objectScript>().BallMass;

                    if (tmpAiMass <= 0)
                    {
                        tmpAiMass += other.gameObject.GetComponent<objectScript>().BallMass;
                        StartCoroutine(ScoreMeter());
                    }
                    else
                    {
                        tmpAiMass += other.gameObject.GetComponent<objectScript>().BallMass;
                    }
                    filterC.Remove(other.gameObject);
                    if (ShadowA.GetComponent<followTo>().MatStatus)
                    {
                        if (metal == 1.6f)
                        {
                            ballControl.insta.particleCodeN(other.gameObject, 4);
                        }
                        else if (BallMass == 2 && metal == 1f)
                        {
                            if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 22)
                            {
                                ballControl.insta.particleCodeN(other.gameObject, 6);
                            }
                            else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 23)
                            {
                                ballControl.insta.particleCodeN(other.gameObject, 7);
                            }
                            else if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 24)
                            {
                                ballControl.insta.particleCodeN(other.gameObject, 8);
                            }
                            else
                            {
                                ballControl.insta.particleCodeN(other.gameObject, 0);
                            }
                        }

                        else if (BallMass == 2 && metal == 1.5f)
                        {
                            // metal 1.5 objects are handled here without ballControl: the first
                            // wallParti child is moved onto the object and played, and the object
                            // is hidden.
                            wallParti.transform.GetChild(0).transform.position = other.transform.position;
                            wallParti.transform.GetChild(0).transform.GetComponent<ParticleSystem>().Play();
                            other.gameObject.SetActive(false);
                        }
                    }
                }
            }
            else if (other.gameObject.tag.Equals("SmI") && other.gameObject.GetComponent<objectScript>().BallMass == 3)
            {
                BallMass = other.gameObject.GetComponent<objectScript>().BallMass;
                metal = other.gameObject.GetComponent<objectScript>().metal;
                // BallMass 3 objects are ignored until AiMass is above 120.
                if (AiMass > 120)
                {
                    tmpMassI += other.gameObject.GetComponent<objectScript>().BallMass;
                    if (tmpAiMass <= 0)
                    {
                        tmpAiMass += other.gameObject.GetComponent<objectScript>().BallMass;
                        StartCoroutine(ScoreMeter());
                    }
                    else
                    {
                        tmpAiMass += other.gameObject.GetComponent<objectScript>().BallMass;
                    }
                    filterC.Remove(other.gameObject);
                    if (ShadowA.GetComponent<followTo>().MatStatus)
                    {
                        if (metal == 2f)
                        {
                            if (other.gameObject.GetComponent<objectScript>().CarUnqNo == 26)
                            {
                                ballControl.insta.particleCodeN(other.gameObject, 3);
                            }
                            else
                            {
                                ballControl.insta.particleCodeN(other.gameObject, 0);
                            }
                        }
                        else if (metal == 2.5f)
                        {
                            // CarUnqNo counts from 1, so car 1 uses the first carParti child.
                            carUID = other.transform.GetComponent<objectScript>().CarUnqNo - 1;
                            pos = other.transform.position;
                            carParti.transform.GetChild(carUID).transform.position =pos;
                            carParti.transform.GetChild(carUID).transform.GetComponent<ParticleSystem>().Play();
                            other.transform.gameObject.SetActive(false);
                            cars.Enqueue(other.transform.gameObject);
                            // The car is hidden straight away and CarStart puts it back at its
                            // stored position three seconds later, each eaten car in its turn.
                            Invoke("CarStart",3);
                        }
                        else if (metal == 2.6f)
                        {
                            // metal 2.6 objects carry a Grenade child that explodes with this ball
                            // passed as the eater.
                            other.gameObject.GetComponentInChildren<Grenade>().Explode(other.gameObject, this.gameObject, BallMass);
                        }
                        else
                        {
                            other.gameObject.SetActive(false);
                            if(metal == 2.5f)
                            {
                                cars.Enqueue(other.transform.gameObject);
                                Invoke("CarStart",3);
                            }
                        }
                    }
                    // Name of the last BallMass 3 object eaten.
                    ObjectNameHit = other.gameObject.name;
                }
            }
            // Growth is checked against AiMass, which lags behind pending points, so a growth step
            // may wait for a later contact.
            BallCamNSize(AiMass);
            // The candidate list is emptied here; FindTarget rebuilds it from a new sphere query
            // when it next runs.
            filterC.Clear();
            if (other.gameObject.tag.Equals("SmI") && filterC.Contains(other.gameObject)
                && !other.gameObject.activeSelf)
            {
                Debug.Log("solved");
                filterC.Remove(other.gameObject);
                if (filterC.Count > 1)
                {
                    TargetT = filterC[Random.Range(0, filterC.Count)].transform;
                }
                else
                {
                    if (typeOFA == (int)ai_type.Normal)
                    {
                        FindTarget();
                    }
                    else if (typeOFA == (int)ai_type.Search)
                    {
                        findPlayerTarget();
                    }
                }
            }
            else
            {
                if (typeOFA == (int)ai_type.Normal)
                {
                    FindTarget();
                }
                else if (typeOFA == (int)ai_type.Search)
                {
                    findPlayerTarget();
                }
            }
        }
    }
    /// <summary>
    /// Queues the object's mass as points. It then blows the object up through its Grenade child
    /// when MatStatus is set, or simply hides it otherwise.
    /// </summary>
    void BlastCodeNAI(GameObject target, int mass)
    {

        tmpMassI += mass;
        if (tmpAiMass <= 0)
        {
            tmpAiMass += mass;

            StartCoroutine(ScoreMeter());
        }
        else
        {
            tmpAiMass += mass;
        }
        if (ShadowA.GetComponent<followTo>().MatStatus)
        {
            target.GetComponentInChildren<Grenade>().Explode(target, this.gameObject, mass);
        }
        else
        {
            target.SetActive(false);
        }
    }
    /// <summary>
    /// Restores the oldest queued car to its stored spawn position and rotation, indexed by CarNo;
    /// a car with CarNo 20 stays hidden.
    /// </summary>
    void CarStart()
    {
        GameObject car = cars.Dequeue();
        if (car.transform.GetComponent<objectScript>().CarNo != 20)
        {
            int carNo = car.transform.GetComponent<objectScript>().CarNo;
            car.transform.position = tmpSet.inst.CarPosition[carNo];
            car.transform.rotation = tmpSet.inst.CarRotation[carNo];
            car.SetActive(true);
        }
    }

    /// <summary>
    /// Puts back the normal material when the ball leaves a large object: WareMain or WareChild for
    /// the two warehouses, and Atlas_Matsl for the rest. Unlike entry, this is not gated on
    /// MatStatus or mass.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag.Equals("SmI") && other.gameObject.GetComponent<objectScript>().BallMass >= 4 && other.gameObject.name == "warehouse_Main")
        {
            ballControl.insta.EnterTransExit(other.gameObject, WareMain);

            if (typeOFA == (int)ai_type.Normal)
            {
                FindTarget();
            }
            else if (typeOFA == (int)ai_type.Search)
            {
                findPlayerTarget();
            }
        }
        else  if (other.gameObject.tag.Equals("SmI") && other.gameObject.GetComponent<objectScript>().BallMass >= 4 && other.gameObject.name == "warehouse_Child")
        {
            ballControl.insta.EnterTransExit(other.gameObject, WareChild);

            if (typeOFA == (int)ai_type.Normal)
            {
                FindTarget();
            }
            else if (typeOFA == (int)ai_type.Search)
            {
                findPlayerTarget();
            }
        }
        else  if (other.gameObject.tag.Equals("SmI") && other.gameObject.GetComponent<objectScript>().BallMass >= 4 )
        {
            ballControl.insta.EnterTransExit(other.gameObject, Atlas_Matsl);

            if (typeOFA == (int)ai_type.Normal)
            {
                FindTarget();
            }
            else if (typeOFA == (int)ai_type.Search)
            {
                findPlayerTarget();
            }
        }
    }
    /// <summary>
    /// Each branch needs both the mass threshold and the matching step count, so thresholds are
    /// passed one at a time, one step per call. For example, a jump from 75 to 170 takes the 80
    /// step now, moving ObjDiff from 0 to 1, and the 160 step on the next call. From ObjDiff 6 on
    /// no branch matches, so the ball grows at most six times.
    /// </summary>
    void BallCamNSize(int mass)
    {
        if (mass >= 80 && ObjDiff == 0)
        {
            BallANDaiC(1, mass);
        }
        else if (mass >= 160 && ObjDiff == 1)
        {
            BallANDaiC(1f, mass);
        }
        else if (mass >= 240 && ObjDiff == 2)
        {
            BallANDaiC(1.5f, mass);
        }
        else if (mass >= 320 && ObjDiff == 3)
        {
            BallANDaiC(1f, mass);
        }
        else if (mass >= 400 && ObjDiff == 4)
        {
            BallANDaiC(1f, mass);
        }
        else if (mass >= 550 && ObjDiff == 5)
        {
            BallANDaiC(1f, mass);
        }
        else if (mass >= 675 && ObjDiff == 5)
        {
            BallANDaiC(1f, mass);
        }
        else if (mass >= 800 && ObjDiff == 5)
        {
            BallANDaiC(1f, mass);
        }
    }

    /// <summary>
    /// Increments the step count first, so incrLocSc receives the new step number. ShadowA then
    /// copies the ball's current scale, and the crown grows by crownGrowth on each axis, for
    /// example by 1.5 at the 240 step.
    /// </summary>
    void BallANDaiC(float crownGrowth, int mass)
    {
        ObjDiff++;
        ballControl.insta.incrLocSc(mass, ObjDiff, transform.gameObject);

        ShadowA.transform.localScale = transform.localScale;

        MyCrown.transform.localScale += new Vector3(crownGrowth, crownGrowth, crownGrowth);

    }
        
    /// <summary>
    /// Searches only while canvasState is true.
    /// </summary>
    void FindTarget()
    {
        if (CanvasController.instant.canvasState)
        {
            filterC.Clear();
            // The search starts at radiusA, which StartGame sets to 20. Whenever nothing edible is
            // found it grows by 10 and searches again, up to 100, and then the agent is stopped
            // until a later search picks a target.
            Collider[] hitColliders = Physics.OverlapSphere(transform.position, radiusA);
            if (hitColliders.Length > 0)
            {
                // Only SmI objects under BallMass 4 that are not named Air_conditioner are kept. A
                // rejected collider is swapped with the last entry and the array is shrunk, and i
                // is stepped back so the swapped-in entry is tested too.
                for (int i = 0; i < hitColliders.Length; i++)
                {
                    if (hitColliders[i].gameObject.CompareTag("SmI") &&hitColliders[i].gameObject.name != "Air_conditioner" 
                        &&hitColliders[i].gameObject.GetComponent<objectScript>().BallMass < 4 )
                    {
                        filterC.Add(hitColliders[i].gameObject);
                    }
                    else
                    {
                        hitColliders[i] = hitColliders[hitColliders.Length - 1];
                        System.Array.Resize(ref hitColliders, hitColliders.Length - 1);
                        i--;
                    }
                }
                // Any candidate starts ChooseTarget on a random index. A Search ball that widens
                // the radius goes through findPlayerTarget, which falls back to FindTarget when
                // the player is not prey.
                if (filterC.Count != 0)
                {
                    StartCoroutine(ChooseTarget(Random.Range(0, filterC.Count)));
                }
                else
                {
                    if (radiusA < 100)
                    {
                        radiusA += 10;
                        if (typeOFA == (int)ai_type.Normal)
                        {
                            FindTarget();
                        }
                        else if (typeOFA == (int)ai_type.Search)
                        {
                            findPlayerTarget();
                        }
                    }
                    else
                    {
                        nav.isStopped = true;
                    }
                }
            }
            else
            {
                if (radiusA < 100)
                {
                    radiusA += 10;
                    if (typeOFA == (int)ai_type.Normal)
                    {
                        FindTarget();
                    }
                    else if (typeOFA == (int)ai_type.Search)
                    {
                        findPlayerTarget();
                    }
                }
                else
                {
                    nav.isStopped = true;
                }
            }
            // If the target is still missing or switched off, a list of more than one candidate
            // gets another random pick; otherwise the search repeats while the radius is below
            // 100.
            if (TargetT == null ||  !TargetT.gameObject.activeSelf)
            {
                Debug.Log("target name" + (TargetT == null ? null : TargetT.name));
                if (filterC.Count > 1)
                {
                    StartCoroutine(ChooseTarget(Random.Range(0, filterC.Count)));
                }
                else if (radiusA < 100)
                {
                    if (typeOFA == (int)ai_type.Normal)
                    {
                        FindTarget();
                    }
                    else if (typeOFA == (int)ai_type.Search)
                    {
                        findPlayerTarget();
                    }
                }
            }
        }
    }

    /// <summary>
    /// All the choosing happens as soon as StartCoroutine is called, before the first yield; the
    /// one-second wait at the end only keeps the coroutine alive. A candidate is taken only if it
    /// is not null, which in Unity includes destroyed objects, is active, and has BallMass no
    /// higher than AiMass. An inactive candidate is dropped from filterC before retrying. A null or
    /// too heavy one is retried with a new random index without being dropped.
    /// </summary>
    IEnumerator ChooseTarget(int index)
    {

        if (filterC[index] != null)
        {

            if (filterC[index].gameObject.GetComponent<objectScript>().BallMass <= AiMass)
            {

                if (!filterC[index].activeSelf)
                {
                    Debug.Log("null");
                    filterC.Remove(filterC[index]);
                    StartCoroutine(ChooseTarget(Random.Range(0, filterC.Count)));
                }
                else
                {
                    TargetT = filterC[index].transform;
                    if (TargetT.gameObject.activeSelf)
                    {
                        nav.isStopped = false;
                        nav.SetDestination(TargetT.position);
                    }
                    else
                    {
                        Debug.Log("not okay" + TargetT.name);
                    }
                }
            }
            else
            {
                StartCoroutine(ChooseTarget(Random.Range(0, filterC.Count)));
            }
        }
        else
        {
            StartCoroutine(ChooseTarget(Random.Range(0, filterC.Count)));

        }

        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// Aims at TargetSearch's player only when the AI outweighs the player across one of these
    /// thresholds. They are the same bands as the knockout check, except that 240 has no band here.
    /// So a player at 200 and an AI at 250 is not chased, though a collision would still knock the
    /// player out. Otherwise it falls back to FindTarget, with TargetT already pointing at the
    /// player.
    /// </summary>
    void findPlayerTarget()
    {
        if (TargetSearch.instance.targetPlayer != null)
        {
            TargetT = TargetSearch.instance.targetPlayer.transform;
            playerMass = TargetT.gameObject.GetComponent<ballControl>().myMass;
            if (playerMass < 80 && AiMass > 80)
            {
                nav.SetDestination(TargetT.position);
            }
            else if (playerMass < 160 && AiMass > 160)
            {
                nav.SetDestination(TargetT.position);
            }
            else if (playerMass < 320 && AiMass > 320)
            {
                nav.SetDestination(TargetT.position);
            }
            else if (playerMass < 400 && AiMass > 400)
            {
                nav.SetDestination(TargetT.position);
            }
            else if (playerMass < 550 && AiMass > 550)
            {
                nav.SetDestination(TargetT.position);
            }
            else if (playerMass < 675 && AiMass > 675)
            {
                nav.SetDestination(TargetT.position);
            }
            else if (playerMass < 800 && AiMass > 800)
            {
                nav.SetDestination(TargetT.position);
            }
            else if (playerMass > 800 && playerMass < AiMass)
            {
                nav.SetDestination(TargetT.position);
            }
            else
            {
                FindTarget();
            }
        }
        else
        {
            FindTarget();
        }
    }
    /// <summary>
    /// Sends the agent to the current waypoint and advances the index with wraparound; for example,
    /// with four points, index 3 is followed by 0. An empty path leaves the agent as it is.
    /// </summary>
    void findPatrollingPath()

    {
        if (points.Length == 0)
            return;

        nav.destination = points[destPoint].position;

        destPoint = (destPoint + 1) % points.Length;

    }
  
    /// <summary>
    /// Maps 0 to 3 to BallAi.inst.path1 to path4. Any other number only logs, leaving points empty,
    /// so findPatrollingPath returns at once.
    /// </summary>
    void selectPathForAI(int no)
    {
        if (no == 0)
        {
            points = BallAi.inst.path1;
        }
        else if (no == 1)
        {
            points = BallAi.inst.path2;
        }
        else if (no == 2)
        {
            points = BallAi.inst.path3;
        }
        else if (no == 3)
        {
            points = BallAi.inst.path4;
        }
        else
        {
            Debug.Log("wrong choice");
        }
    }

    /// <summary>
    /// Acts only when tmpSet.inst.AiLevelUP is set. At rank 5 or below it raises speed by 10, turn
    /// speed by 20 and acceleration by 5 and saves them, so the next StartGame above XP level 0
    /// reads the raised values.
    /// </summary>
    public void MyLevelUp()
    {
        Debug.Log("okay");
        if (tmpSet.inst.AiLevelUP)
        {
            if (PlayerPrefs.GetInt("MyRank_ICN") <= 5)
            {
                nav.speed += 10;
                nav.angularSpeed += 20;
                nav.acceleration += 5;
                PlayerPrefs.SetFloat("Ai_Speed", nav.speed);
                PlayerPrefs.SetFloat("Ai_Aspeed", nav.angularSpeed);
                PlayerPrefs.SetFloat("Ai_Accele", nav.acceleration);
            }
            // A Petrol ball gets a new route from BallAi, passing 1, 2 or 3 since integer
            // Random.Range excludes 4; StartGame then keeps that route.
            if (typeOFA == (int)ai_type.Petrol)
            {
                BallAi.inst.SelectYourPath(Random.Range(1, 4), ref points);
            }
           
            // From rank 4 up, BonusAi becomes 2, so each later small pickup adds 2 extra points to
            // tmpMassI. At rank 2, a Petrol ball's route is chosen again through SelectYourPath2,
            // replacing the one just set.
            if (PlayerPrefs.GetInt("MyRank_ICN") >= 4)
            {
                PlayerPrefs.SetInt("BonusAi", 2);

            }
            else if (PlayerPrefs.GetInt("MyRank_ICN") == 2 && typeOFA == (int)ai_type.Petrol)
            {
                BallAi.inst.SelectYourPath2(Random.Range(1, 4), ref points);
            }
        }
    }
}
