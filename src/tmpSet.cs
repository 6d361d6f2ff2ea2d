/*
 * Runs the match flow, the live leaderboard, end-of-match rewards and the menu buttons from one
 * scene object, which is also exposed as the static inst. Awake restores rank, icon and unlock
 * state from PlayerPrefs, then starts ScoreGet, which keeps rebuilding ScoreData from the player's
 * ballControl and each AI's AiBehave and redraws the top-three board. Update does nothing until
 * LoadingCanvas sets playAreaCanState. After that it runs the start countdown, the 120-second
 * match clock and the respawn wait. When the clock ends, Time_Out_Canvas ranks everyone once and
 * adds to the stored score, kill, game-count and XP totals. When the scene loads again,
 * SetYourXP_S and CheckDailySkin read those totals: they animate rank progress and turn the
 * counters into skin unlocks, tracked under the Skin and SkinA keys.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
public class tmpSet : MonoBehaviour
{
    public string[] AI_Nic_Nm;
    public Texture[] AI_Particle_B;
    public Vector3[] playerPos;
    public Vector3[] AiPos, AiPos2, AiPos3, AiPos4, AiPos5, AiPos6, AiPos7, AiRot, camPosFSP;
    public Vector3[] playerNewPointPos;
    public Quaternion[] cameraNewPointROO;
    public Vector3[] camPositi;
    public Vector3[] camNegativ;
    public Vector3[] camLeftP;
    public Vector3[] camRightP;
    public Vector3[] CarPosition;
    public Quaternion[] CarRotation;
    public Vector3[] CamPos;
    public Quaternion[] CamRot;
    public GameObject player;
    public GameObject[] Ai;
    public Text[] All_p_Name;
    public Text[] All_p_Score;
    public RawImage[] Top_Rank;
    public RawImage[] Out_Of_Top;
    /// <summary>
    /// Guards the body of Time_Out_Canvas. It is set true in Start and cleared the first time that
    /// body runs.
    /// </summary>
    public bool TimeOut_Sata;
    /// <summary>
    /// Keeps Update scheduling Time_Out_Canvas every frame after the clock reaches zero.
    /// Time_Out_Canvas clears it, which stops the scheduling.
    /// </summary>
    private bool time_out_State = true;
    public string[] allChPPr;
    public Image Loading_Fill;
    public Text LD_per;
    public Text Tips_T;
    public string[] Tips_4_Lod;
    TimeSpan TS;
    /// <summary>
    /// This is not a respawn timer. It counts the time-left reminders already shown: 0 means none,
    /// 1 means the 60-second notice has shown, and 2 means both have.
    /// </summary>
    public float Respawn_CT;
    /// <summary>
    /// The match length in seconds. Update counts it down once the start countdown has finished.
    /// </summary>
    private float TimerCounter = 120;
    public bool playerActiveState;
    public Image FillImage;
    public Text PlayerName_TX;
    public InputField USNameeee;
    int Minutes, Seconds;
    /// <summary>
    /// The player's 0-based place in the final sort, set by Time_Out_Canvas. It indexes Top_Rank
    /// (places 0–2), Out_Of_Top (from place 3) and YourXPIS.
    /// </summary>
    public int pos_of_pla;
    public static tmpSet inst;
    public GameObject[] ListObj;
    public GameObject[] partCal;
    /// <summary>
    /// Holds the AI_Nic_Nm index chosen for each AI slot, so that no two AIs get the same name.
    /// Awake sizes it to Ai.Length.
    /// </summary>
    public int[] chooseName;
    int temp_PlayerSC;
    public RawImage  LastSelectedBall;
    public Texture[] ALLIcon;
    public GameObject BtnSound;
    int childNo;
    public bool SetArrows;
    public GameObject[] BgMSG_Challenge;
    public Text Challenge_MSG;
    public Vector2[] PivolList;
    public string[] ListOfMsgTOPrint;
    public string[] ListOfMsgTOPrint1;
    /// <summary>
    /// Key 0 is the human player. Key i+1 is Ai[i]. ScoreGet overwrites the entries in place, so
    /// the count stays at Ai.Length+1.
    /// </summary>
    public Dictionary<int, PlayerDetails> ScoreData = new Dictionary<int, PlayerDetails>();
    public Texture[] RankUpI;
    public RawImage ChRank;
    public Text CurrentXP, TargetXp;
    public Image FillBar_RankUp;
    /// <summary>
    /// Both arrays are indexed by rank level minus one or by finishing place.
    /// RankUP_Target_val[n-1] is the XP needed to finish level n, and YourXPIS[p] is the XP awarded
    /// for place p.
    /// </summary>
    public int[] YourXPIS,RankUP_Target_val;
    public bool AiLevelUP;
    public int AchievedXP;
    int rankLevel, Fill_RK;
    public GameObject Alert_RankUp, Alert_SkinUnlock;
    public RawImage AlertBackGround, AlertBox, RankUPImg, SkinUnlock, BallIcoSkin;
    public GameObject RateUsFull;
    public Slider Sld_Star;
    public Texture[] All_Ball_Sin_Mat;
    public RawImage[] All_Ball_Select_Raw;
    public int set_your_style = 0;
    public int set_your_skinNo = 0;
    public int[] selected_skin;
    public Texture[] SettingProperty;
    public GameObject[] SettingBtn;
    /// <summary>
    /// Each value is a tap counter whose parity picks the branch. Even shows a panel or turns a
    /// feature off, odd hides it or turns it back on.
    /// </summary>
    public int locSetting_val = 0, locMusic_val = 0, locSound_val = 0, locVibe_val = 0;
    public Text kill_TXT;
    public Text TimerT_text;
    public Text Time_3TX, PlayeeName;
    public Text[] NotIPt;
    public Text[] ScoreBoard_TXT;
    public Text F_posT, S_posT, T_posT, FO_posT, player_RT;
    public GameObject DragFg;
    public Text Respawn_Time_Tx;
    public GameObject panelTrans;
    public Text reSp_msg_TX, destroy_TX, enemy_nm_TX;
    public RawImage remain_bx_TX;
    public Text remain_no_TX, remain_TX;
    int TodaysDate, PreviousDate, countofday;
    /// <summary>
    /// The pre-match countdown in seconds. The drag hint stays shown while the value is above 2,
    /// and the label reads "Go" once fewer than 1 whole second remains.
    /// </summary>
    public float StartTimer_CT = 4;
    /// <summary>
    /// Yaw angles in degrees, indexed by FollowP.instance.playerNcamRD in SetPlayerMaterial. Index
    /// 0 gives 0°, 1 gives 180°, 2 gives 90° and 3 gives -90°.
    /// </summary>
    public float[] yourDG = { 0, 180, 90, -90 };
    public GameObject[] AllCrown;
    public Text Time_Out, Best_Sc_TX;
    public RawImage[] ig1, bg1;
    /// <summary>
    /// counter is the respawn countdown in seconds. timer is the respawn fill amount, which drains
    /// from 1 to 0.
    /// </summary>
    public float counter = 3, timer = 1;
    public bool accessModifier, accessM4Ai;
    public bool Starttimer;
    /// <summary>
    /// Update is gated on this flag. It becomes true only after the loading screen finishes in
    /// LoadingCanvas.
    /// </summary>
    public bool playAreaCanState;
    void Awake()
    {
        // Other scripts reach this object through inst. It is assigned first so that calls made
        // later in Awake can use it.
        inst = this;
        // A stored level of 0 means the key has never been written. The level is clamped to 1
        // because later code indexes RankUP_Target_val with level minus one.
        if (PlayerPrefs.GetInt("MyCurretXP_LVL") == 0)
        {
            Debug.Log("Again And A");
            PlayerPrefs.SetInt("MyCurretXP_LVL", 1);
        }
        // Finds the stored rank icon number and shows the matching texture and target. For
        // example, MyRank_ICN 3 shows RankUpI[2] and RankUP_Target_val[2]. An icon number of 0
        // falls back to the first icon and the first target.
        for (int i = 0; i <= RankUpI.Length; i++)
        {
            if (i == PlayerPrefs.GetInt("MyRank_ICN"))
            {
                if (PlayerPrefs.GetInt("MyRank_ICN") != 0)
                {
                    ChRank.texture = RankUpI[PlayerPrefs.GetInt("MyRank_ICN") - 1];
                    CurrentXP.text = PlayerPrefs.GetInt("MyXPLvL").ToString();
                    TargetXp.text = RankUP_Target_val[PlayerPrefs.GetInt("MyRank_ICN") - 1].ToString();
                }
                else
                {
                    ChRank.texture = RankUpI[0];
                    CurrentXP.text = PlayerPrefs.GetInt("MyXPLvL").ToString();
                    TargetXp.text = RankUP_Target_val[PlayerPrefs.GetInt("MyRank_ICN")].ToString();
                }
            }
        }
        AI_Nic_Nm = new string[] { "Rahul", "Aditya", "Muhammad", "Stefan", "Lucas", "James",
            "Paul", "Arjun", "Aryan", "Dhruv", "Krishna","John","Michael","William","David","Joseph","Charles",
        "Maria", "Francisca", "Juliana", "Marcia","Fernanda","Patricia",
        "Ali", "Jose", "Joao", "Antonio","Francisco","Carlos","Pedro","Luiz","Marcos","Artem","Aleksandr","Maksim","Abbas","Babar",
        "Sophia", "Olivia", "Emma","Ava", "Isabella", "Mia", "Aria","Riley", "Amelia", "Layla","Charlotte", "Lily", "Evelyn", "Scarlett",
        "Manly","Melaine","Jodi","Commando","Iris","Dredd","Polsonv","Bowie","Essex","Truth","Mr.Spy","Energy","Tackebox",
        "Lockz","Freeway","Twitch","skirble ","Biss","Buckshot","xFRST","Vortex","CyclaNe","Abiss","Trump",
        "Modi","Putin","Ronaldo","Messi","BatMan","SuperMan","PlayBoy","I am","Monster","Beauty","Rock","Hard Rock","Clash",
        "Clash Of Royal","IDC","Rosie Bird","Most Wanted","Winter Underdog","Ginger Chaos","Unseeen","INfiNite Hole",
        "Devine MeloN", "Juice Petite", "Marjory", "Bearded Angler", "Digital Goddess", "Twix Bond", "Dr.WMD", "Nesse pork", "Take Away", "Kevlar Wanted", "Spoiler Betty",
        "Thunder Tank", "Alley Cat", "Little Cobre", "Arturo", "Sweet MaNhattaN", "LiNcolN Ride", "TeederSmatie", "Sly Bible",
         "Show Off", "Necessary Momentum","NightDream",
        "FiNd it Girl", "Moon Laser", "Sugar", "Apple", "Cuff QueeN", "PoppiN Loat", "Shadow Gal", "Sky TriNity",
         "Mr.Wholesome", "Poptart AK47", "Racy Lion", "RawSkills", "Digger", "RoarSweetie", "MartiNi Flower", "MagdaleN",
         "Widow Curio", "Terror Master", "21st Street","Nessie park", "Polson", "Street Squirrel", "Cool Iris",
         "Devil Bread", "Icy AveNger", "Fuzzy Rainbow", "Tough Nut", "Find it Girl", "Fire Fish", "Spunky Comet", "Hoover spark",
        "DandelioN", "Knok Out Star", "ThickSKN", "Preach MaN", "PiNk Nightmare", "Friday Fox", "Romance Guppy", "General Finish",
        "SKY Dahlia","57 Pixels", "PiNball Wizard", "Clover Rabbit", "Black FaNtastic", "Blackfire", "Toolmaker", "Miss Mustard", "PecaN OblivioN",
        "Steel Heart","Metal Aphrodite", "StatioN WMD", "Poppy Caffee", "Hella Fells", "MariNe Dre", "Tea Kettle",
        "Feral Filly", "Virgo MooN", "Beared Angler", "High Heal Goddess", "Ship Whip", "High Kingdom Warrior",
        "Flash ProteiN", "Ember Rope", "NoiseFire", "MaNMaker", "Cereal Killer", "WoodeN GermaN", "Divine Quasar",
        "HighlaNder MoNk", "Highway", "Gabriel DaNdelioN", "Flyswat Briggs", "LocKz", "Swedish Twizz", "Scrapper",
        "Red HeroiNe", "Mammoth 2", "Barbera Shift", "Sneaky Lady", "Star Scratch", "Treasure Devill", "VagaboNd Warrior",
        "DeathDancer", "SNeakerKid", "Bug Blitz", "Gothic Slacker", "Automatic Slicer", "NemesisX", "AtheNa Star", "The Beakeeper",
        "Roadblack", "New Cycle", "Jelly MomenTum", "Red WomaN", "HoustoN Rocket", "PleNty Orange", "Metal Star", "Steel Cut Toe",
        "dahlia Bumble", "Fire Bite", "Voodoo CyclaNe","Rooller Girl"
        };
        // An IconSelect of 0 and a missing key both show ALLIcon[0].
        if (PlayerPrefs.GetInt("IconSelect") > 0)
        {
            LastSelectedBall.texture = ALLIcon[PlayerPrefs.GetInt("IconSelect")];
        }
        else
        {
            LastSelectedBall.texture = ALLIcon[0];
        }
        // The order matters here. CheckDailySkin marks newly earned skins as SkinA = 1,
        // CheckWhichUnlocked turns those marks into the unlock alert, and SetYourXP_S then starts
        // the XP animation that decides whether either alert is shown.
        RateUSIF14();
        CheckDailySkin();
        CheckWhichUnlocked();
        SetYourXP_S();
        // AInameChoser writes chooseName[i], so this array must exist before any AI asks for a
        // name.
        chooseName = new int[Ai.Length];
        // ScoreGet starts after 1 second so that the player and the AIs have their components
        // ready, and then repeats every 0.01 s.
        InvokeRepeating("ScoreGet", 1f, 0.01f);
    }
    public Vector3[] cameraTEMP_POS_4VIEW, cameraTEMP_ROT_4VIEW;
    public Camera MainCM;
    void Start()
    {
        
        // The day counter is updated before anything else, so the day-based skins in CheckSkins
        // are unlocked at scene start.
        checknextday();
        TimeOut_Sata = true;
        MainCM.transform.position = cameraTEMP_POS_4VIEW[0];
        MainCM.transform.rotation = Quaternion.Euler(cameraTEMP_ROT_4VIEW[0]);
        // On the first launch the current name label is stored. On later launches the stored name
        // is put back into the input field.
        if (PlayerPrefs.GetInt("FirstUser") == 0)
        {
            PlayerPrefs.SetInt("FirstUser", 1);
            PlayerPrefs.SetString("UsName", PlayerName_TX.text);
        }
        else
        {
            USNameeee.text = PlayerPrefs.GetString("UsName");
        }
        playerActiveState = true;
        // Resetting the counter here lets the 60-second reminder fire in the new match.
        Respawn_CT = 0f;
        Best_Sc_TX.text = PlayerPrefs.GetInt("BestInAll").ToString();
    }
    private void ScoreGet()
    {
        // Both branches write the same entry. The key test only chooses between overwriting and
        // adding the first time. AI entries leave kill at its default of 0, so only the player's
        // kills are kept.
        if (ScoreData.ContainsKey(0))
        {
            ScoreData[0] = new PlayerDetails(){ Pname = player.GetComponent<ballControl>().Myname, score = player.GetComponent<ballControl>().myMass,kill=player.GetComponent<ballControl>().myKill };
        }
        else
        {
            ScoreData.Add(0, new PlayerDetails() { Pname = player.GetComponent<ballControl>().Myname, score = player.GetComponent<ballControl>().myMass,kill = player.GetComponent<ballControl>().myKill });
        }
        for (int i = 0; i < Ai.Length; i++)
        {
            if (ScoreData.ContainsKey(i + 1))
            {
                ScoreData[i + 1] = new PlayerDetails() { Pname = Ai[i].GetComponent<AiBehave>().ainame, score = Ai[i].GetComponent<AiBehave>().AiMass };
            }
            else
            {
                ScoreData.Add(i + 1, new PlayerDetails() { Pname = Ai[i].GetComponent<AiBehave>().ainame, score = Ai[i].GetComponent<AiBehave>().AiMass });
            }
        }
        // Sorts the entries by score, highest first. The code below reads elements 0 to 2, so at
        // least two AIs must exist.
        var items = from pair in ScoreData orderby pair.Value.score descending select pair;
        // The first three branches highlight the player's own row when the player is in the top
        // three and hide the fourth row. The last branch finds the player's place and shows it in
        // that extra fourth row.
        if (items.ElementAt(0).Key == 0)
        {
            ig1[0].enabled = true;
            ig1[1].enabled = false;
            ig1[2].enabled = false;
            bg1[0].enabled = false;
            bg1[1].enabled = true;
            bg1[2].enabled = true;
            bg1[3].gameObject.SetActive(false);
        }
        else if (items.ElementAt(1).Key == 0)
        {
            ig1[1].enabled = true;
            ig1[0].enabled = false;
            ig1[2].enabled = false;
            bg1[1].enabled = false;
            bg1[0].enabled = true;
            bg1[2].enabled = true;
            bg1[3].gameObject.SetActive(false);
        }
        else if (items.ElementAt(2).Key == 0)
        {
            ig1[2].enabled = true;
            ig1[0].enabled = false;
            ig1[1].enabled = false;
            bg1[2].enabled = false;
            bg1[0].enabled = true;
            bg1[1].enabled = true;
            bg1[3].gameObject.SetActive(false);
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                ig1[i].enabled = false;
                bg1[i].enabled = true;
            }
            // Scans the sort for key 0 to show the player's 1-based place. For example, a player
            // sorted fifth shows "5".
            for (int i = 0; i < ScoreData.Count; i++)
            {
                if (items.ElementAt(i).Key == 0)
                {
                    player_RT.text = (i + 1).ToString();
                }
            }
            bg1[3].gameObject.SetActive(true);
            ScoreBoard_TXT[3].text = ScoreData[0].score.ToString();
            FO_posT.text = ScoreData[0].Pname;
        }
        ScoreBoard_TXT[0].text = items.ElementAt(0).Value.score.ToString();
        F_posT.text = items.ElementAt(0).Value.Pname;
        ScoreBoard_TXT[1].text = items.ElementAt(1).Value.score.ToString();
        S_posT.text = items.ElementAt(1).Value.Pname;
        ScoreBoard_TXT[2].text = items.ElementAt(2).Value.score.ToString();
        T_posT.text = items.ElementAt(2).Value.Pname;
        //show corresponding switch on and off
        for (int ms = 0; ms < ScoreData.Count; ms++)
        {
            if (items.ElementAt(0).Value.Pname == AllCrown[ms].name)
            {
                AllCrown[ms].SetActive(true);
            }
            else
            {
                AllCrown[ms].SetActive(false);
            }
        }
    }
    void Update()
    {
        
            // The wait branch runs only while counter is above zero. After that, MSG_Active hides
            // the respawn overlay.
            if (playAreaCanState)
            {
                if (playerActiveState == false)
                {
                    if (counter > 0)
                    {
                        Resurrection_Wait();
                        Resurrection_Time();
                    }
                    else
                    {
                        MSG_Active();
                    }
                }
               
                    
                if (StartTimer_CT > 0f)
                {
                    if (StartTimer_CT > 2f)
                    {
                        DragFg.SetActive(true);
                        // Plays the hint animation on every frame while more than 2 seconds of
                        // countdown remain.
                        DragFg.transform.GetChild(2).GetComponent<Animation>().Play(); 
                    }
                    StartTimer_CT -= Time.deltaTime;
                    // TimeSpan.Seconds drops the fraction. At 3.5 s the label shows "3", and at
                    // 0.7 s it shows "Go".
                    TS = TimeSpan.FromSeconds(StartTimer_CT);
                    Seconds = TS.Seconds;
                    if (Seconds == 0)
                    {
                        Time_3TX.text = "Go";
                    }
                    else
                    {
                        Time_3TX.text = Seconds.ToString();
                    }
                    // EndTime works as a one-shot flag stored in PlayerPrefs. It is set on every
                    // countdown frame so that the start-of-play block below runs exactly once when
                    // the countdown ends.
                    PlayerPrefs.SetInt("EndTime", 1);
                }
                else
                {
                    if (PlayerPrefs.GetInt("EndTime") == 1)
                    {
                        DragFg.SetActive(false);
                        CanvasController.instant.OnPlayGame();
                        Time_3TX.gameObject.SetActive(false);
                        FollowP.instance.activateCM = true;
                        PlayerPrefs.SetInt("EndTime", 0);
                    }
                    if (TimerCounter > 0)
                    {
                        TimerCounter -= Time.deltaTime;
                        // Formats the remaining time as mm:ss. For example, 95.4 s gives 1 minute
                        // and 35 seconds, which shows as "01:35".
                        TS = TimeSpan.FromSeconds(TimerCounter);
                        Minutes = TS.Minutes;
                        Seconds = TS.Seconds;
                        TimerT_text.text = Minutes.ToString("00") + ":" + Seconds.ToString("00");

                        // Respawn_CT makes each reminder fire only once. The call at 60 s raises
                        // it to 1, which enables the 30 s reminder, and that call raises it to 2.
                        if (TimerCounter < 60 && Respawn_CT == 0f)
                        {
                            Set_30T_TR(60);
                        }
                        else if (TimerCounter < 30 && Respawn_CT == 1f)
                        {
                            Set_30T_TR(30);
                        }
                    }
                    else
                    {
                        // Until Time_Out_Canvas clears time_out_State, this queues one delayed
                        // call per frame. The TimeOut_Sata guard inside makes only the first
                        // queued call do any work.
                        if (time_out_State)
                        {
                            Starttimer = false;
                            CanvasController.instant.canvasState = false;
                            Time_Out.gameObject.SetActive(true);
                            Invoke("Time_Out_Canvas", 2f);
                        }
                    }
                }
            }
        
    }
    #region "Time Out"
    public void Set_30T_TR(int timeToLeft)
    {

        // Raising the counter here is what keeps the reminder from firing again on the next frame.
        Respawn_CT++;
        remain_bx_TX.enabled = true;
        remain_no_TX.enabled = true;
        remain_no_TX.text = timeToLeft + "s";
        remain_TX.enabled = true;
        // The reminder is hidden again 2 seconds later by Set_30T_F.
        Invoke("Set_30T_F", 2f);
    }
    public void Set_30T_F()
    {
        remain_bx_TX.enabled = false;
        remain_no_TX.enabled = false;
        remain_TX.enabled = false;
    }
    public void Time_Out_Canvas()
    {
        if (TimeOut_Sata)
        {
            TimeOut_Sata = false;
            Time_Out.gameObject.SetActive(false);
            CanvasController.instant.playArea_Can.gameObject.SetActive(false);
            SetArrows = false;
            CanvasController.instant.Time_out_Can.gameObject.SetActive(true);
            // The game counter is raised before Show_AD runs, so Show_AD already sees this match
            // in the count.
            PlayerPrefs.SetInt("TotalNoOfGM", PlayerPrefs.GetInt("TotalNoOfGM") + 1);
        Invoke("Show_AD",1f);
            var items = from pair in ScoreData orderby pair.Value.score descending select pair;

            // Fills the result rows in sorted order and records the player's place and score.
            // All_p_Name and All_p_Score need at least ScoreData.Count entries.
            for (int i = 0; i < ScoreData.Count; i++)
            {
                if (items.ElementAt(i).Key == 0)
                {
                    pos_of_pla = i; temp_PlayerSC = items.ElementAt(i).Value.score;
                    
                }
                All_p_Name[i].text = items.ElementAt(i).Value.Pname;
                All_p_Score[i].text = items.ElementAt(i).Value.score + " pts";
            }

           
            // Only first place (RankFst) and third place (Rank3T) are counted, and CheckDailySkin
            // uses both counts. Places from 3 onward use Out_Of_Top shifted by three, so place 4
            // uses Out_Of_Top[1].
            if (pos_of_pla <= 2)
            {
                if(pos_of_pla==0)
                {
                    PlayerPrefs.SetInt("RankFst", PlayerPrefs.GetInt("RankFst") + 1);
                }
                else if (pos_of_pla == 2)
                {
                    PlayerPrefs.SetInt("Rank3T", PlayerPrefs.GetInt("Rank3T") + 1);
                }
                Top_Rank[pos_of_pla].enabled = true;
                Top_Rank[pos_of_pla].gameObject.GetComponent<Animation>().Play();
            }
            else
            {
                Out_Of_Top[pos_of_pla - 3].enabled = true;
                Out_Of_Top[pos_of_pla - 3].GetComponentInParent<Animation>().Play();
            }


            if (PlayerPrefs.GetInt("BestInAll") < temp_PlayerSC)
            {
                PlayerPrefs.SetInt("BestInAll", temp_PlayerSC);
            }

            //all kills;
            PlayerPrefs.SetInt("DestPly", PlayerPrefs.GetInt("DestPly") + items.ElementAt(pos_of_pla).Value.kill);


            // The XP from before this match is kept as OldXP, so that AnimateXP can animate from
            // the old value to the new one when the scene loads again.
            PlayerPrefs.SetInt("OldXP", PlayerPrefs.GetInt("MyXPLvL"));

            // The reward depends only on place. For example, finishing second adds YourXPIS[1] to
            // MyXPLvL.
            AchievedXP = YourXPIS[pos_of_pla];
            PlayerPrefs.SetInt("MyXPLvL", PlayerPrefs.GetInt("MyXPLvL") + AchievedXP);
            time_out_State = false;


        }
    }
    public void Show_AD()
    {
        // Does nothing once Remove_ads is set. Ad_CheckF is 0 before the first ad. From 3 games
        // on, the first check calls Show_I and sets the flag to 1. From game 6 on, the flag
        // alternates between 1 and 2, and Show_I is called at every match end.
        if (PlayerPrefs.GetInt("Remove_ads") == 0)
        {
            if (PlayerPrefs.GetInt("TotalNoOfGM") >= 3 && PlayerPrefs.GetInt("Ad_CheckF") == 0 )
            {
                PlayerPrefs.SetInt("Ad_CheckF", 1);
                GoogleMobileAdsDemoScript.Instance.Show_I();
            }
            else if (PlayerPrefs.GetInt("TotalNoOfGM") >= 6)
            {
                if (PlayerPrefs.GetInt("Ad_CheckF") == 1)
                {
                    PlayerPrefs.SetInt("Ad_CheckF", 2);
                    GoogleMobileAdsDemoScript.Instance.Show_I();
                }
                else
                {
                    if (PlayerPrefs.GetInt("Ad_CheckF") == 2)
                    {
                        PlayerPrefs.SetInt("Ad_CheckF", 1);
                        GoogleMobileAdsDemoScript.Instance.Show_I();
                    }
                }
            }
        }
    }
    public void Privacy_polish()
    {
        // Opens the privacy page in the system browser through Application.OpenURL.
        Application.OpenURL("http://studio.example/1/Privacy_policy.php");

    }

    /// <summary>
    /// Calls NativeReviewRequest.RequestReview only when the stored level is exactly 14 or 21.
    /// Because Awake calls this, the request is repeated on every scene load while the level stays
    /// at 14 or 21.
    /// </summary>
    public void RateUSIF14()
    {
        if (PlayerPrefs.GetInt("MyCurretXP_LVL")==14)
        {
            NativeReviewRequest.RequestReview();

        }
        else if (PlayerPrefs.GetInt("MyCurretXP_LVL") == 21)
        {
            NativeReviewRequest.RequestReview();
        }
    }
    public void CloseRate()
    {
        RateUsFull.SetActive(false);
    }
    /// <summary>
    /// CheckVals schedules this after 0.5 s. It then schedules Aftersec 2 s later and cancels its
    /// own pending calls.
    /// </summary>
    void WAitSome()
    {
        Invoke("Aftersec", 2f);
        CancelInvoke("WAitSome");
    }
    public void CheckVals()
    {
        Invoke("WAitSome", 0.5f);
    }
    /// <summary>
    /// Does nothing except cancel any other pending Aftersec calls.
    /// </summary>
    void Aftersec()
    {
       
        CancelInvoke("Aftersec");
    }
    public void SetYourXP_S()
    {

        // rankLevel is read before AnimateXP runs, so the overflow check later uses the level as
        // it was at the start, even though ReuseFillBar raises the stored level.
        rankLevel = PlayerPrefs.GetInt("MyCurretXP_LVL");
        Fill_RK = PlayerPrefs.GetInt("MyXPLvL");
        StartCoroutine(AnimateXP(PlayerPrefs.GetInt("OldXP"), Fill_RK));


    }
    IEnumerator AnimateXP(int _from, int _to)
    {
        // Each step waits at least one frame. For example, with a target of 100, going from 40 to
        // 70 moves the bar from 0.40 to 0.70 over about 31 frames.
        for (int i = _from; i <= _to; i++)
        {
            FillBar_RankUp.fillAmount = (float)i / RankUP_Target_val[PlayerPrefs.GetInt("MyCurretXP_LVL") - 1];
            yield return new WaitForSeconds(0.001f);
        }
        PlayerPrefs.SetInt("LastRemainXP", 0);
        // Stores the XP carried past the current target. For example, 130 XP against a target of
        // 100 stores 30. Anything below the target stores 0.
        if ((PlayerPrefs.GetInt("MyXPLvL") - RankUP_Target_val[rankLevel - 1]) >=0)
        {
            PlayerPrefs.SetInt("LastRemainXP", PlayerPrefs.GetInt("MyXPLvL") - RankUP_Target_val[rankLevel - 1]);
        }
        else
        {
            PlayerPrefs.SetInt("LastRemainXP", 0);
        }
        
        // Below the target, the current rank and its icon are stored. At or over it, ReuseFillBar
        // advances one rank, up to the top rank.
        if (PlayerPrefs.GetInt("MyXPLvL") < RankUP_Target_val[PlayerPrefs.GetInt("MyCurretXP_LVL")-1])
        {
            CurrentXP.text = PlayerPrefs.GetInt("MyXPLvL").ToString();
            PlayerPrefs.SetInt("MyRank_ICN", rankLevel);
            ChRank.texture = RankUpI[rankLevel - 1];
            TargetXp.text = RankUP_Target_val[rankLevel - 1].ToString();
        }
        else
        {
            if (PlayerPrefs.GetInt("MyXPLvL") == RankUP_Target_val[PlayerPrefs.GetInt("MyCurretXP_LVL") - 1])
            {
              
                ReuseFillBar();
            }
            else
            {
                
                ReuseFillBar();
            }
        }

        // rankUpAlerts counts rank-up alerts shown in this session; the skin-unlock alert is
        // suppressed only when rankUpAlerts is exactly 1.
        if (PlayerPrefs.GetInt("alertState") != 0)
        {
            rankUpAlerts++;
            Alert_RankUp.SetActive(true);
        }
        if (PlayerPrefs.GetInt("SkinAltSt") != 0 ) {
            if (rankUpAlerts != 1)
            {
                Alert_SkinUnlock.SetActive(true);
            }
        }


    }
    /// <summary>
    /// The rank is found by texture name: RankUpI textures must be named by the stored MyRank_ICN
    /// number. A match on the last texture is the top rank, which ranks up no further.
    /// </summary>
    void ReuseFillBar()
    {
        // The bar restarts from empty for the new rank.
        FillBar_RankUp.fillAmount = 0f;

        for (int i = 0; i < RankUpI.Length; i++)
        {
            // On a match, MyXPLvL and OldXP both become the carry-over. For example, carrying 30
            // XP sets both to 30 and fills the bar from 0 to 30 against the next target. The level
            // then goes up by one, and every AI is told through MyLevelUp.
            if (RankUpI[i].name == PlayerPrefs.GetInt("MyRank_ICN").ToString() && i + 1 < RankUpI.Length)
            {
                PlayerPrefs.SetInt("alertState", 1);
                Debug.Log(PlayerPrefs.GetInt("alertState")+"Blank");
                RankUPImg.texture = RankUpI[i + 1];
                ChRank.texture = RankUpI[i + 1];
                PlayerPrefs.SetInt("ReachLvL", PlayerPrefs.GetInt("ReachLvL") + 1);
                Debug.Log("rank up:" + PlayerPrefs.GetInt("ReachLvL"));
                CurrentXP.text = PlayerPrefs.GetInt("LastRemainXP").ToString();
                PlayerPrefs.SetInt("MyXPLvL", PlayerPrefs.GetInt("LastRemainXP"));
                PlayerPrefs.SetInt("OldXP", PlayerPrefs.GetInt("LastRemainXP"));
                TargetXp.text = RankUP_Target_val[i + 1].ToString();
                if (PlayerPrefs.GetInt("LastRemainXP") > 0)
                {
                    // StartCoroutine runs the first step at once, before the level is raised on
                    // the next lines. That step divides 0, so it still gives an empty bar.
                    StartCoroutine(AnimateLastXP(0, PlayerPrefs.GetInt("LastRemainXP")));
                }
                PlayerPrefs.SetInt("MyCurretXP_LVL", PlayerPrefs.GetInt("MyCurretXP_LVL") + 1);

                AiLevelUP = true;
                for (int j = 0; j < Ai.Length; j++)
                {
                    Ai[j].GetComponent<AiBehave>().MyLevelUp();
                }
            }
        }
    }
    IEnumerator AnimateLastXP(int _from, int _to)
    {
        for (int i = _from; i <= _to; i++)
        {
            // The level was already incremented, so the divisor is the new rank's target.
            FillBar_RankUp.fillAmount = (float)i / RankUP_Target_val[PlayerPrefs.GetInt("MyCurretXP_LVL")-1];
            yield return new WaitForSeconds(0.0001f);
        }
    }
    #endregion
    #region "respawn"
    /// <summary>
    /// Hides the whole respawn overlay once the countdown has run out.
    /// </summary>
    public void MSG_Active()
    {
        reSp_msg_TX.gameObject.SetActive(false);
        Respawn_Time_Tx.gameObject.SetActive(false);
        FillImage.gameObject.SetActive(false);
        destroy_TX.gameObject.SetActive(false);
        enemy_nm_TX.gameObject.SetActive(false);
        panelTrans.SetActive(false);
    }

    public void Resurrection_Wait()
    {
        if (timer > 0)
        {
            // Starting from 1, the fill drains at 0.315 per second and reaches zero after about
            // 3.2 s, close to the 3-second counter.
            timer = timer - Time.deltaTime * 0.315f;
            FillImage.fillAmount = timer;
        }
    }
    public void Resurrection_Time()
    {
        counter = counter - Time.deltaTime;
        // The "#" format rounds to a whole number, so 2.6 s shows as "3".
        Respawn_Time_Tx.text = counter.ToString("#");
    }
    #endregion
    #region "kill"
    public void showKill(int kill_NO)
    {
        // Pads the count to two digits, so 7 shows as "07".
        kill_TXT.text = kill_NO.ToString("00");
    }
    #endregion
    #region "choose name"
    public void AInameChoser(int i, GameObject aiPlayer)
    {
        // Rerolls through recursion until the index is not held by any slot. Slots not yet filled
        // hold 0, so index 0 also counts as taken. There must be more names than AI slots, or the
        // rerolls never end.
        int ranName = UnityEngine.Random.Range(0, AI_Nic_Nm.Length);
        for (int j = 0; j < chooseName.Length; j++)
        {
            if (chooseName[j] == ranName)
            {
                AInameChoser(i, aiPlayer);
                return;
            }
        }
        aiPlayer.name = AI_Nic_Nm[ranName];
        chooseName[i] = ranName;
    }
    #endregion
    #region "__Buttons__"
    public void Start_PlayArea_Canvas()
    {
        click_sound();
        CanvasController.instant.Splash_Can.SetActive(false);
        CanvasController.instant.Loading_Can.SetActive(true);
        // Shows a random tip while the loading bar runs. LoadingFill_M then continues through
        // delayed calls.
        int ranTip = UnityEngine.Random.Range(0, Tips_4_Lod.Length);
        Tips_T.text = Tips_4_Lod[ranTip];
        Invoke("LoadingFill_M", 0.2f);
    }
    IEnumerator LoadingCanvas()
    {
        yield return new WaitForSeconds(1f);
        CanvasController.instant.Loading_Can.SetActive(false);
        // The typed name is saved at the moment play starts, so a name edited on the menu carries
        // into the match and the next launch.
        PlayerPrefs.SetString("UsName", PlayerName_TX.text);
        PlayeeName.text = PlayerPrefs.GetString("UsName");
        CanvasController.instant.playArea_Can.SetActive(true);
        Time_3TX.gameObject.SetActive(true);

        SetPlayerMaterial();

        // Setting this flag is what starts Update's countdown and match logic.
        playAreaCanState = true;
       
    }

    void SetPlayerMaterial()
    {
        // The texture index comes from IconSelect, so All_Ball_Sin_Mat must line up with ALLIcon
        // and the skin numbers.
        player.GetComponent<MeshRenderer>().material.mainTexture = All_Ball_Sin_Mat[PlayerPrefs.GetInt("IconSelect")];


        // When SetYStyle is non-zero and the selected skin appears in selected_skin, the child at
        // index SetYStyle is enabled and given the same texture. A style of 0 adds no child.
        for (int i = 0; i < selected_skin.Length; i++)
        {
            if (PlayerPrefs.GetInt("SetYStyle") != 0)
            {
                if (selected_skin[i] == PlayerPrefs.GetInt("IconSelect"))
                {
                    player.transform.GetChild(PlayerPrefs.GetInt("SetYStyle")).gameObject.SetActive(true);
                    player.transform.GetChild(PlayerPrefs.GetInt("SetYStyle")).GetComponent<MeshRenderer>().material.mainTexture = All_Ball_Sin_Mat[PlayerPrefs.GetInt("IconSelect")];
                }
            }
        }
        player.transform.rotation = Quaternion.Euler(0, yourDG[FollowP.instance.playerNcamRD], 0f);
        player.GetComponent<ballControl>().playerShadow.transform.rotation = Quaternion.Euler(0, yourDG[FollowP.instance.playerNcamRD],90);


    }
    void LoadingFill_M()
    {
        // Image.fillAmount is clamped to 0–1, so the steps are 0.4, 0.8 and then 1.0. The labels
        // show 40%, 80% and 100%, and the next call starts LoadingCanvas.
        if (!Loading_Fill.fillAmount.Equals(1))
        {
            Loading_Fill.fillAmount += 0.4f;
            LD_per.text = (int)(Loading_Fill.fillAmount * 100f) + "%";
            Invoke("LoadingFill_M", 0.2f);
        }
        else
        {
            StartCoroutine(LoadingCanvas());
        }
    }
    public void Start_Ball_Skin_Canvas()
    {
        click_sound();
        CanvasController.instant.Splash_Can.SetActive(false);
        CanvasController.instant.Ball_Skin_Can.SetActive(true);
    }
    public void OnClose_SkinCan()
    {
        click_sound();
        CanvasController.instant.Ball_Skin_Can.SetActive(false);
        CanvasController.instant.Splash_Can.SetActive(true);
    }
    public void OnClick_Setting()
    {
        click_sound();
        // Even counts show the three buttons and refresh their icons from the stored prefs. Odd
        // counts hide them.
        if (locSetting_val % 2 == 0)
        {
            SettingBtn[0].SetActive(true);
            SettingBtn[1].SetActive(true);
            SettingBtn[2].SetActive(true);

            ShowSettingState("musiC", 0, 0, 1);
            ShowSettingState("sounD", 1, 2, 3);
            ShowSettingState("vibE", 2, 4, 5);

        }
        else
        {
            SettingBtn[0].SetActive(false);
            SettingBtn[1].SetActive(false);
            SettingBtn[2].SetActive(false);
        }
        locSetting_val++;
    }
    /// <summary>
    /// A pref value of 0 shows the "on" texture onI, and 1 shows the "off" texture offI. Any other
    /// value leaves the texture unchanged. The pairs are SettingProperty 0/1, 2/3 and 4/5.
    /// </summary>
    void ShowSettingState(string pPrefNm, int btnN, int onI, int offI)
    {
        if (PlayerPrefs.GetInt(pPrefNm) == 0)
        {
            SettingBtn[btnN].GetComponent<RawImage>().texture = SettingProperty[onI];
        }
        else if (PlayerPrefs.GetInt(pPrefNm) == 1)
        {
            SettingBtn[btnN].GetComponent<RawImage>().texture = SettingProperty[offI];
        }
    }
    public void OnClickMusic()
    {
        click_sound();
        // The branch follows the tap counter, not the stored pref. The counter starts at 0, so the
        // first tap in a scene takes the off branch.
        if (locMusic_val % 2 == 0)
        {
            GetComponent<AudioSource>().Stop();
            SettingBtn[0].GetComponent<RawImage>().texture = SettingProperty[1];
            PlayerPrefs.SetInt("musiC", 1);
            locMusic_val++;
        }
        else
        {
            GetComponent<AudioSource>().Play();
            SettingBtn[0].GetComponent<RawImage>().texture = SettingProperty[0];
            PlayerPrefs.SetInt("musiC", 0);
            locMusic_val++;
        }

    }
    public void OnClickSound()
    {
        click_sound();
        // click_sound runs before the toggle, so the tap that turns sound off still plays its
        // click. The stored sounD value is what click_sound checks on later taps.
        if (locSound_val % 2 == 0)
        {
            BtnSound.GetComponent<AudioSource>().Stop();
            SettingBtn[1].GetComponent<RawImage>().texture = SettingProperty[3];
            PlayerPrefs.SetInt("sounD", 1);
            locSound_val++;
        }
        else
        {
            BtnSound.GetComponent<AudioSource>().Play();
            SettingBtn[1].GetComponent<RawImage>().texture = SettingProperty[2];
            PlayerPrefs.SetInt("sounD", 0);
            locSound_val++;
        }
    }
    public void OnClickVibrate()
    {
        click_sound();
        if (locVibe_val % 2 == 0)
        {
            SettingBtn[2].GetComponent<RawImage>().texture = SettingProperty[5];
            PlayerPrefs.SetInt("vibE", 1);
            locVibe_val++;
        }
        else
        {
            // Gives one short vibration as feedback when vibration is turned back on.
            Vibration.Vibrate(20);
            SettingBtn[2].GetComponent<RawImage>().texture = SettingProperty[4];
            PlayerPrefs.SetInt("vibE", 0);
            locVibe_val++;
        }
    }
    void click_sound()
    {
        if (PlayerPrefs.GetInt("sounD") == 0)
        {
            BtnSound.GetComponent<AudioSource>().Play();
        }
    }
    void ShowChallenge(int Skin_n, byte Re, byte Ge, byte Be)
    {
        
        // Skin_n must be 6 or above, because the message arrays and allChPPr start at skin 6. The
        // middle part is the current progress number read from the pref named allChPPr[Skin_n-6],
        // shown in black.
        string first_msg = ListOfMsgTOPrint[Skin_n-6];
        string second_msg = "<color=black>"+PlayerPrefs.GetInt(allChPPr[Skin_n-6])+ "</color>";
        string third_msg = ListOfMsgTOPrint1[Skin_n-6];

        // Picks a layout from Skin_n mod 3. A remainder of 2 (for example 8) uses balloon 0 as is,
        // and a remainder of 1 (for example 7) uses balloon 1. A remainder of 0 (for example 6)
        // uses balloon 0 mirrored.
        if ((Skin_n+1)%3 == 0)
        {
            if (BgMSG_Challenge[1].activeInHierarchy)
            {
                BgMSG_Challenge[1].SetActive(false);
            }
            BgMSG_Challenge[0].transform.SetParent(All_Ball_Select_Raw[Skin_n].gameObject.transform);
            BgMSG_Challenge[0].GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
            BgMSG_Challenge[0].GetComponent<RectTransform>().pivot = PivolList[0];
            BgMSG_Challenge[0].GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            BgMSG_Challenge[0].transform.GetChild(1).GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            BgMSG_Challenge[0].transform.GetChild(0).GetComponent<RawImage>().color = new Color32(Re,Ge,Be, 255);
            BgMSG_Challenge[0].transform.GetChild(1).GetComponent<Text>().color = new Color32(Re, Ge, Be, 255);
            BgMSG_Challenge[0].transform.GetChild(1).GetComponent<Text>().text = first_msg +" " + second_msg + third_msg;
            childNo = 0;
        }
        else if (Skin_n%3 == 1)
        {
            if (BgMSG_Challenge[0].activeInHierarchy)
            {
                BgMSG_Challenge[0].SetActive(false);
            }
            BgMSG_Challenge[1].transform.SetParent(All_Ball_Select_Raw[Skin_n].gameObject.transform);
            BgMSG_Challenge[1].GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
            BgMSG_Challenge[1].GetComponent<RectTransform>().pivot = PivolList[1];
            BgMSG_Challenge[1].GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            BgMSG_Challenge[1].transform.GetChild(0).GetComponent<RawImage>().color = new Color32(Re, Ge, Be, 255);
           BgMSG_Challenge[1].transform.GetChild(1).GetComponent<Text>().color = new Color32(Re, Ge, Be, 255);
         BgMSG_Challenge[1].transform.GetChild(1).GetComponent<Text>().text = first_msg + " " + second_msg + third_msg;
            childNo = 1;
        }
        else
        {
            if (BgMSG_Challenge[1].activeInHierarchy)
            {
                BgMSG_Challenge[1].SetActive(false);
            }
            BgMSG_Challenge[0].transform.SetParent(All_Ball_Select_Raw[Skin_n].gameObject.transform);
            BgMSG_Challenge[0].GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
            BgMSG_Challenge[0].GetComponent<RectTransform>().pivot = PivolList[0];
            // The balloon and its text child are both flipped on x. The two flips cancel for the
            // text, so it still reads normally inside the mirrored balloon.
            BgMSG_Challenge[0].GetComponent<RectTransform>().localScale = new Vector3(-1, 1, 1);
            BgMSG_Challenge[0].transform.GetChild(1).GetComponent<RectTransform>().localScale = new Vector3(-1, 1, 1);
            BgMSG_Challenge[0].transform.GetChild(0).GetComponent<RawImage>().color = new Color32(Re, Ge, Be, 255);
            BgMSG_Challenge[0].transform.GetChild(1).GetComponent<Text>().color = new Color32(Re, Ge, Be, 255);
            BgMSG_Challenge[0].transform.GetChild(1).GetComponent<Text>().text = first_msg + " " + second_msg + third_msg;
            childNo = 0;
        }
       
        for (int j = 6; j < All_Ball_Select_Raw.Length; j++)
        {
            // A locked skin (Skin pref 0) shows the chosen balloon and hides it after 4 s through
            // St_CH_MSG_FALSE. An unlocked skin hides both balloons.
            if (PlayerPrefs.GetInt("Skin" + Skin_n) == 0)
            {
                BgMSG_Challenge[childNo].gameObject.SetActive(true);
                Invoke("St_CH_MSG_FALSE", 4);
            }
            else
            {
                BgMSG_Challenge[0].gameObject.SetActive(false);
                BgMSG_Challenge[1].gameObject.SetActive(false);
            }
        }
    }
    public void OnClick_EditNm()
    {   
        USNameeee.interactable = true;
        USNameeee.ActivateInputField();
        // Puts the caret after the last character of the shown name.
        USNameeee.caretPosition = PlayeeName.text.Count();

    }
    public void OnClick_StopAds()
    {
        click_sound();
        // The pref is set only when Store.Buy returns true. Show_AD reads this pref.
        if (Store.Buy("remove_ads"))
        {
            PlayerPrefs.SetInt("Remove_ads", 1);
        }
    }


    public void OnClick_Ball(int Skin_no)
    {
        
        click_sound();
        // Re-checks the counter-based unlocks first, so a skin earned since the scene loaded can
        // be picked right away.
        CheckDailySkin();
        if (Skin_no>5)
        {
            // The balloon colour depends on the skin range: 6–11, 12–17, 18–26 and 27–29 each get
            // their own RGB.
            if (Skin_no > 5 && Skin_no < 12)
            {
                ShowChallenge(Skin_no, 255, 184, 48);
             }
            else if (Skin_no > 11 && Skin_no < 18)
            {
                ShowChallenge(Skin_no, 23, 11, 255);

            }
            else if (Skin_no > 17 && Skin_no < 27)
            {
                ShowChallenge(Skin_no, 23, 182, 63);
             }
            else if (Skin_no > 26 && Skin_no < 30)
            {
                ShowChallenge(Skin_no, 23, 11, 255);

            }
        }
        
        // Skins 0–5 can always be selected. Every other entry in this range loses its highlight.
        for (int i = 0; i < 6; i++)
        {
           
            if (i == Skin_no)
            {
                LastSelectedBall.texture = ALLIcon[Skin_no];
                PlayerPrefs.SetInt("IconSelect", Skin_no);
                All_Ball_Select_Raw[i].enabled = true;
                
                set_your_skinNo = Skin_no;
            }
            else
            {
                All_Ball_Select_Raw[i].enabled = false;
            }
        }

        // Skins from 6 up are applied only when their Skin pref is 1. Choosing a locked skin only
        // shows its challenge balloon and clears every highlight from 6 up.
        for (int i = 6; i < All_Ball_Select_Raw.Length; i++)
        {
            
            if (i == Skin_no)
            {
                if(PlayerPrefs.GetInt("Skin" + i) == 1)
                { 
                    LastSelectedBall.texture = ALLIcon[i];
                    PlayerPrefs.SetInt("IconSelect", i);
                    if (i == Skin_no)
                    {
                        All_Ball_Select_Raw[i].enabled = true;
                        // Maps the skin to a style number, which SetPlayerMaterial uses as a child
                        // index. For example, skin 21 gives 6 and skin 22 gives 2.
                        if (i == 6 || i == 21 || i == 23)
                        {
                            set_your_style = 6;
                        }
                        else if (i == 12 || i == 26)
                        {
                            set_your_style = 3;
                        }
                        else if (i == 7)
                        {
                            set_your_style = 5;
                        }
                        else if (i == 8)
                        {
                            set_your_style = 4;
                        }
                        else if (i == 22)
                        {
                            set_your_style = 2;
                        }
                        PlayerPrefs.SetInt("SetYStyle", set_your_style);
                        set_your_skinNo = i;
                    }
                    else
                    {
                        All_Ball_Select_Raw[i].enabled = false;

                    }
                }
            }
            else
            {
                All_Ball_Select_Raw[i].enabled = false;

            }
        }
    }
   
    public void checknextday()
    {
        // DayOfYear runs from 1 to 366, so a stored 0 can only mean that no day has been saved
        // yet.
        TodaysDate = DateTime.Now.DayOfYear;
        PreviousDate = PlayerPrefs.GetInt("DayOfYear");
        // No stored day (0) means the first day, counted unconditionally.
        if (PreviousDate == 0)
        {
            // countofday goes up once for each distinct day the game starts on, not for each
            // launch. For example, launching on three different days gives 3.
            countofday = PlayerPrefs.GetInt("countofdays");
            PlayerPrefs.SetInt("DayOfYear", TodaysDate);
            countofday++;
            PlayerPrefs.SetInt("countofdays", countofday);
            CheckSkins();CheckDailySkin();
            Debug.Log("first day");
        }
        else
        {
            // Any other day of year is a new day, so a new year counts too.
            if (PreviousDate != TodaysDate)
            {
                countofday = PlayerPrefs.GetInt("countofdays");
                PlayerPrefs.SetInt("DayOfYear", TodaysDate);
                Debug.Log("new day");
                countofday++;
                PlayerPrefs.SetInt("countofdays", countofday);
                CheckSkins();CheckDailySkin();
            }
            
        }
    }
    void CheckWhichUnlocked()
    {
        // SkinA holds three states. 0 means not earned, 1 means earned but not announced, and 2
        // means announced. Each skin in state 1 is moved to 2, raises SkinAltSt and becomes
        // ApplySkin, so the last pending skin is the one shown in the alert.
        for (int i = 6; i < ALLIcon.Length; i++)
            {
            if (PlayerPrefs.GetInt("SkinA" + i) == 1)
            {
                Debug.Log("which skin:"+PlayerPrefs.GetInt("SkinA" + i));
                PlayerPrefs.SetInt("SkinAltSt", 1);
                BallIcoSkin.texture = ALLIcon[i];
                PlayerPrefs.SetInt("SkinA" + i, 2);
                PlayerPrefs.SetInt("ApplySkin", i);
            }
            else {
               // When nothing is pending, ApplySkin is seeded from IconSelect if it has never been
               // set. Otherwise the alert icon shows the last announced skin.
               if(PlayerPrefs.GetInt("ApplySkin") == 0)
                {
                    PlayerPrefs.SetInt("ApplySkin", PlayerPrefs.GetInt("IconSelect"));
                }
                else
                {
                    BallIcoSkin.texture = ALLIcon[PlayerPrefs.GetInt("ApplySkin")];
                }
            }
        }
    }
    void CheckSkins()
    {
        // Unlocks skins 6, 13 and 23 when the distinct-day count reaches 2, 5 and 7. The checks
        // use equality and run only on a new day, so each fires on that exact day.
        if (countofday == 2)
        {
            PlayerPrefs.SetInt("Skin6", 1);
            setPpref(6);

        }
        if (countofday == 5)
        {
            PlayerPrefs.SetInt("Skin13", 1);
            setPpref(13);
        }
        
        if (countofday == 7)
        {
            PlayerPrefs.SetInt("Skin23", 1);
            setPpref(23);
        }
        
    }
   void CheckDailySkin()
    {
        // The == checks unlock only if the counter is exactly at the value when a check runs. For
        // example, Skin7 needs the game count to be 20 at that moment. The >= checks unlock at any
        // time after the value is reached.
        if (PlayerPrefs.GetInt("TotalNoOfGM") == 20)
        {
            PlayerPrefs.SetInt("Skin7", 1);
            setPpref(7);
        }
        if (PlayerPrefs.GetInt("TotalNoOfGM") == 49)
        {
            PlayerPrefs.SetInt("Skin12", 1);
            setPpref(12);
        }
        if (PlayerPrefs.GetInt("TotalNoOfGM") == 99)
        {
            PlayerPrefs.SetInt("Skin20", 1);
            setPpref(20);
        }
        if (PlayerPrefs.GetInt("RankFst") == 15)
        {
            PlayerPrefs.SetInt("Skin8", 1);
            setPpref(8);
        }
        if (PlayerPrefs.GetInt("RankFst") == 50)
        {
            PlayerPrefs.SetInt("Skin14", 1);
            setPpref(14);
        }
        if (PlayerPrefs.GetInt("RankFst") == 100)
        {
            PlayerPrefs.SetInt("Skin21", 1);
            setPpref(21);
        }
        if (PlayerPrefs.GetInt("ReachLvL") == 5)
        {
            PlayerPrefs.SetInt("Skin9", 1);
            setPpref(9);
        }
        if (PlayerPrefs.GetInt("ReachLvL") == 15)
        {
            PlayerPrefs.SetInt("Skin17", 1);
            setPpref(17);
        }
        if (PlayerPrefs.GetInt("ReachLvL") == 24)
        {
            PlayerPrefs.SetInt("Skin19", 1);
            setPpref(19);
        }
        if(PlayerPrefs.GetInt("DestPly")>= 50)
        {
            PlayerPrefs.SetInt("Skin11", 1);
            setPpref(11);
        }
        if (PlayerPrefs.GetInt("DestPly") >= 100)
        {
            PlayerPrefs.SetInt("Skin16", 1);
            setPpref(16);
        }
        if (PlayerPrefs.GetInt("DestPly") >= 200)
        {
            PlayerPrefs.SetInt("Skin22", 1);
            setPpref(22);
        }
        
        if (PlayerPrefs.GetInt("Dest30It") >= 6000)
        {
            PlayerPrefs.SetInt("Skin10", 1);
            setPpref(10);
        }
        if (PlayerPrefs.GetInt("Hydra20") >= 2000)
        {
            PlayerPrefs.SetInt("Skin15", 1);
            setPpref(15);
        }
        if (PlayerPrefs.GetInt("Hou50") >= 1500)
        {
            PlayerPrefs.SetInt("Skin18", 1);
            setPpref(18);
        }
        if (PlayerPrefs.GetInt("carDest") >= 1000)
        {
            PlayerPrefs.SetInt("Skin24", 1);
            setPpref(24);
        }
        if (PlayerPrefs.GetInt("Rank3T") == 10)
        {
            PlayerPrefs.SetInt("Skin25", 1);
            setPpref(25);
        }
        if (PlayerPrefs.GetInt("PeopleH5") >= 2000)
        {
            PlayerPrefs.SetInt("Skin26", 1);
            setPpref(26);
        }
        if (PlayerPrefs.GetInt("cowDest") >= 200)
        {
            PlayerPrefs.SetInt("Skin27", 1);
            setPpref(27);
        }
        if (PlayerPrefs.GetInt("roosDest") >= 200)
        {
            PlayerPrefs.SetInt("Skin28", 1);
            setPpref(28);
        }
        if (PlayerPrefs.GetInt("Food4Bar") >= 60)
        {
            PlayerPrefs.SetInt("Skin29", 1);
            setPpref(29);
        }
    }
    void setPpref(int skN)
    {
        // Marks a skin as pending announcement, but never moves an already announced skin (state
        // 2) back to 1, so each unlock alert appears once.
        if (PlayerPrefs.GetInt("SkinA" + skN) != 2)
        {
            PlayerPrefs.SetInt("SkinA" + skN, 1);
        }

    }

    public void Play_Again()
    {
        click_sound();
        GetComponent<AudioSource>().Stop();
        // The coroutine runs on this object and shows the black loading canvas for 3 s. The scene
        // at build index 0 is loaded right after.
        StartCoroutine(loadNewGame());
        SceneManager.LoadScene(SceneManager.GetSceneByBuildIndex(0).name);

    }
    IEnumerator loadNewGame()
    {
        CanvasController.instant.loadING_black_Can.SetActive(true);
        yield return new WaitForSeconds(3f);
        CanvasController.instant.loadING_black_Can.SetActive(false);
    }
    public void Play_Nice()
    {
        click_sound();
        // Clearing alertState stops AnimateXP from showing the rank-up alert again on the next
        // load. The panel is hidden 0.5 s later, after its animation.
        PlayerPrefs.SetInt("alertState", 0);
        Alert_RankUp.GetComponent<Animation>().Play();
        Invoke("CloseAltr", 0.5f);
    }
    void CloseAltr()
    {
        Alert_RankUp.SetActive(false);
    }
    void CloseSkinAltr()
    {
        Alert_SkinUnlock.SetActive(false);
    }
    public void play_Okay()
    {
        click_sound();
        // Clears the pending skin alert so that AnimateXP does not show it again.
        PlayerPrefs.SetInt("SkinAltSt", 0);
        Alert_SkinUnlock.GetComponent<Animation>().Play();
        Invoke("CloseSkinAltr", 0.5f);
    }
    public void play_Use()
    {   
            Debug.Log("use");
            click_sound();
        Debug.Log("aooy" + PlayerPrefs.GetInt("ApplySkin"));
        // Applies the newly unlocked skin through the normal selection path. For skins from 6 up,
        // that path requires the Skin pref to be 1.
        OnClick_Ball(PlayerPrefs.GetInt("ApplySkin"));
            PlayerPrefs.SetInt("SkinAltSt", 0);
            Alert_SkinUnlock.GetComponent<Animation>().Play();
            Alert_SkinUnlock.SetActive(false);
        
    }
    public void St_CH_MSG_FALSE()
    {
        BgMSG_Challenge[0].gameObject.SetActive(false);
        BgMSG_Challenge[1].gameObject.SetActive(false);
    }
    public Text obj1Nm, obj2Nm, obj3Nm;
    int skinn, rankUpAlerts;
    #endregion
}
/// <summary>
/// Holds one row of the leaderboard: a display name, a score copied from the mass value, and a kill
/// count that only the player's entry fills.
/// </summary>
public class PlayerDetails
{
    public string Pname { get; set; }
    public int score { get; set; }
    public int kill { get; set; }
}
