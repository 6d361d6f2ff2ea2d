// The start's scene: builds the town as objects and wires the scripts' inspector fields, as the
// engine would load them from its scene file. Art is blank placeholder textures.
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Builds the scene that the start registers under Name and loads; Build must run before any
/// action, because Program's actions reach the objects it creates through tmpSet.inst,
/// CanvasController.instant and ballControl.insta.
/// </summary>
public static class Town
{
    public const string Name = "Town";
    /// <summary>
    /// Skins sizes the skin, icon, burst and skin-picker arrays alike, so those four stay
    /// index-aligned. Ranks sizes the rank pictures and their XP targets.
    /// </summary>
    const int Skins = 30, Ranks = 25;

    // The goal of each challenge skin from 6 on: text before the saved counter, its key, text after.
    static readonly string[,] Challenges =
    {
        { "Play on", "countofdays", "/2 days" }, { "Play", "TotalNoOfGM", "/20 games" },
        { "Finish first", "RankFst", "/15 times" }, { "Rank up", "ReachLvL", "/5 times" },
        { "Eat", "Dest30It", "/6000 things" }, { "Beat", "DestPly", "/50 rivals" },
        { "Play", "TotalNoOfGM", "/49 games" }, { "Play on", "countofdays", "/5 days" },
        { "Finish first", "RankFst", "/50 times" }, { "Eat", "Hydra20", "/2000 hydrants" },
        { "Beat", "DestPly", "/100 rivals" }, { "Rank up", "ReachLvL", "/15 times" },
        { "Blow up", "Hou50", "/1500 houses" }, { "Rank up", "ReachLvL", "/24 times" },
        { "Play", "TotalNoOfGM", "/99 games" }, { "Finish first", "RankFst", "/100 times" },
        { "Beat", "DestPly", "/200 rivals" }, { "Play on", "countofdays", "/7 days" },
        { "Crush", "carDest", "/1000 cars" }, { "Finish third", "Rank3T", "/10 times" },
        { "Eat", "PeopleH5", "/2000 people" }, { "Eat", "cowDest", "/200 cows" },
        { "Eat", "roosDest", "/200 roosters" }, { "Eat", "Food4Bar", "/60 food bars" },
    };

    // Small items of the street grid, in turn: mass, metal and CarUnqNo, each picking its own
    // effect in ballControl; 28 is a creature whose group's tag names its counter.
    static readonly (int mass, float metal, int carUnqNo)[] StreetKinds =
    {
        (1, 0, 27), (1, 0, 21), (1, 0, 22), (1, 0, 23), (1, 0, 24), (1, 0, 25), (1, 0, 26), (1, 0, 28),
        (1, 0, 31), (1, 0, 32), (1, 0.5f, 41), (1, 0.5f, 42), (1, 1.7f, 0), (1, 1.8f, 0), (1, 1.9f, 0), (1, 1, 21),
    };

    // Structures: mass and metal, as the blast rules pair them; CarUnqNo 43 is the food bar.
    static readonly (string name, int mass, float metal, int carUnqNo)[] Structures =
    {
        ("warehouse_Main", 4, 3, 0), ("warehouse_Child", 4, 3, 0), ("House", 4, 3, 0), ("Shop", 5, 4, 0),
        ("Garage", 6, 4, 0), ("FoodBar", 7, 4, 43), ("Office", 8, 4, 0), ("School", 9, 5, 0),
        ("Hotel", 10, 5.5f, 0), ("Tower", 11, 6, 0), ("Mall", 12, 5, 0), ("Bank", 13, 6, 0),
        ("Factory", 14, 7, 0), ("Stadium", 15, 7, 0),
    };

    public static void Build()
    {
        // These six materials are each created once and handed to the player, every rival and
        // every Petrol rival, so all of them hold the same material objects.
        var atlas = new Material("Atlas");
        var seeThrough = new Material("SeeThrough");
        var wareMain = new Material("Warehouse");
        var wareTrans = new Material("WarehouseSeeThrough");
        var wareChild = new Material("WarehouseChild");
        var wareChildT = new Material("WarehouseChildSeeThrough");
        // Textures names each entry prefix plus its index, so these are skin0 to skin29 and icon0
        // to icon29.
        Texture[] skins = Textures("skin", 0, Skins), icons = Textures("icon", 0, Skins);

        // Effects gives each group one ParticleSystem child per count: 17 for walls, 4 for cars
        // and 9 for the bound wall.
        GameObject wallParti = Effects("WallEffects", 17), carParti = Effects("CarEffects", 4);
        GameObject boundWall = Effects("BoundEffects", 9);
        // Child 3 of the bound-wall group is the only one of its nine children that also gets a
        // MeshRenderer.
        boundWall.transform.GetChild(3).gameObject.AddComponent<MeshRenderer>();
        GameObject pool = Obj("ParticlePool");
        pool.AddComponent<SpawnPool>().poolName = "Particle";
        // Five particle objects are marked as prefabs and passed on through set.partCal further
        // down.
        var partCal = new GameObject[5];
        for (int i = 0; i < partCal.Length; i++)
        {
            partCal[i] = Obj("Effect" + i);
            partCal[i].AddComponent<ParticleSystem>();
            Host.MarkPrefab(partCal[i]);
        }
        Obj("Rain").AddComponent<ParticleSystem>().gameObject.AddComponent<ParticleAmountIncreaser>();
        Skidmarks skidMarks = Obj("SkidMarks").AddComponent<Skidmarks>();
        // The skid marks start at width 0.5.
        skidMarks.MARK_WIDTH = 0.5f;

        // The streets: a grid of small items, some in groups whose tag counts creatures.
        var groups = new[] { Obj("Props"), Obj("People"), Obj("Roosters"), Obj("Cows") };
        // Group 0, Props, keeps no tag; only the three creature groups are tagged.
        groups[1].tag = "People";
        groups[2].tag = "Rooster";
        groups[3].tag = "Coww";
        var street = new List<GameObject>();
        // x runs over 41 values from -60 to 60 and z over 41 values from 6 to 126, so the grid
        // holds 1681 items.
        for (int x = -60; x <= 60; x += 3)
            for (int z = 6; z <= 126; z += 3)
            {
                // n is the index the new item will take in street, so it counts every earlier
                // cell, flowers included.
                int n = street.Count;
                // Flowers (mass 0) stay where they are, so a rival always finds a target.
                var kind = x % 12 == 0 && z % 12 == 6 ? (0, 0f, 0) : n % 2 == 0 ? (1, 0f, 0) : StreetKinds[n / 2 % StreetKinds.Length];
                // Only CarUnqNo 28 leaves Props. Its group changes every 32 items: n = 15 lands in
                // People (1 + 0), n = 47 in Roosters (1 + 1) and n = 79 in Cows (1 + 2); each of
                // these indices picks StreetKinds[7].
                Transform group = groups[kind.Item3 == 28 ? 1 + n / 32 % 3 : 0].transform;
                street.Add(Item("Item", group, x, z, kind.Item1, kind.Item2, kind.Item3));
            }
        // Tires to the east, from mass 80; barrels to the west and cars to the north, from 180.
        float[] tireMetal = { 1.6f, 1, 1, 1, 1, 1.5f, 1.7f, 1.8f, 1.9f };
        // tireMetal and tireCar are read together at tires % 9, so they must keep the same length.
        int[] tireCar = { 0, 22, 23, 24, 0, 0, 0, 0, 0 };
        int tires = 0, barrels = 0;
        // There are 7 columns and 16 rows, giving 112 tires. The tire counter advances in the
        // inner loop's step, so it numbers every tire. Each tire has mass 2 and a Rim child.
        for (int x = 66; x <= 90; x += 4)
            for (int z = 6; z <= 66; z += 4, tires++)
                Obj("Rim", Item("Tire", null, x, z, 2, tireMetal[tires % 9], tireCar[tires % 9]).transform);
        for (int x = -90; x <= -66; x += 4)
            for (int z = 6; z <= 66; z += 4, barrels++)
            {
                // The barrels repeat in threes. Barrel 0 gets metal 2 and CarUnqNo 26, barrel 1
                // gets metal 2 and CarUnqNo 0, and barrel 2 gets metal 2.6 and CarUnqNo 0; only
                // that third kind gets a Blast child below.
                GameObject barrel = Item("Barrel", null, x, z, 3, barrels % 3 == 2 ? 2.6f : 2, barrels % 3 == 0 ? 26 : 0);
                if (barrels % 3 == 2)
                    Blast(barrel);
            }
        var carPosition = new Vector3[4];
        for (int i = 0; i < carPosition.Length; i++)
        {
            // The four cars stand at x -30, -10, 10 and 30 on z 135. Their CarUnqNo is 1 to 4 and
            // their CarNo is 0 to 3.
            GameObject car = Item("Car", null, -30 + 20 * i, 135, 3, 2.5f, i + 1);
            car.GetComponent<objectScript>().CarNo = i;
            // These positions become set.CarPosition, which is paired with the four identity
            // rotations given further down.
            carPosition[i] = car.transform.position;
        }
        for (int i = 0; i < Structures.Length; i++)
        {
            var s = Structures[i];
            // The structures stand 20 apart from x -130 to 130 on z 150. Each has a radius-4
            // trigger, and each gets a MeshRenderer, a Roof child with a renderer of its own, and
            // a Blast child.
            GameObject building = Item(s.name, null, -130 + 20 * i, 150, s.mass, s.metal, s.carUnqNo, 4);
            building.AddComponent<MeshRenderer>();
            Obj("Roof", building.transform).AddComponent<MeshRenderer>();
            Blast(building);
        }
        for (int i = 0; i < 3; i++)
        {
            // The three walls sit at x -15, 0 and 15 with masses 200, 201 and 202.
            GameObject wall = Item("Wall", null, -15 + 15 * i, -12, 200 + i, 0, 0, 2);
            // The walls are the only Items whose collider is solid rather than a trigger.
            wall.GetComponent<Collider>().isTrigger = false;
        }
        Item("Air_conditioner", null, 6, -3, 1, 0);
        // The ramp is a plain child at the StuntRamp's origin. It is not an Item: it has no SmI
        // tag and no objectScript, only the Stunt tag and a trigger.
        GameObject ramp = Obj("Ramp", Obj("StuntRamp", null, 0, -6).transform);
        ramp.tag = "Stunt";
        ramp.AddComponent<Collider>().isTrigger = true;

        // The camera, which follows the ball from side 0.
        GameObject camera = Obj("MainCamera", null, 0, -30);
        Camera cam = camera.AddComponent<Camera>();
        cam.fieldOfView = 40;
        FollowP follow = camera.AddComponent<FollowP>();
        // This offset matches cameraTEMP_POS_4VIEW below. FollowP applies it only after its
        // activateCM is set, and Build never sets that.
        follow.offset = new Vector3(0, 30, -30);
        follow.RdDir = 90;
        camera.AddComponent<ColorCorrectionEffect>().textureRamp = new Texture("ramp");

        // The canvases and what tmpSet, ballControl and CanvasController show on them.
        CanvasController canvases = Obj("Canvases").AddComponent<CanvasController>();
        // Only the splash canvas starts active, and Program's show lists only the active canvases,
        // so at first it prints the splash alone.
        Transform splash = (canvases.Splash_Can = Obj("Splash_Can")).transform;
        Transform loading = (canvases.Loading_Can = Obj("Loading_Can", active: false)).transform;
        Transform play = (canvases.playArea_Can = Obj("playArea_Can", active: false)).transform;
        Transform skinCan = (canvases.Ball_Skin_Can = Obj("Ball_Skin_Can", active: false)).transform;
        Transform results = (canvases.Time_out_Can = Obj("Time_out_Can", active: false)).transform;
        canvases.loadING_black_Can = Obj("loadING_black_Can", active: false);

        GameObject manager = Obj("GameManager");
        manager.AddComponent<AudioSource>();
        tmpSet set = manager.AddComponent<tmpSet>();
        set.MainCM = cam;
        // Each camera view array holds a single entry.
        set.cameraTEMP_POS_4VIEW = new[] { new Vector3(0, 30, -30) };
        set.cameraTEMP_ROT_4VIEW = new[] { new Vector3(45, 0, 0) };
        set.BtnSound = Obj("ButtonSound");
        set.BtnSound.AddComponent<AudioSource>();
        set.AI_Particle_B = Textures("burst", 0, Skins);
        set.All_Ball_Sin_Mat = skins;
        set.ALLIcon = icons;
        // The empty prefix with first = 1 gives rank textures named 1 to 25.
        set.RankUpI = Textures("", 1, Ranks);
        set.RankUP_Target_val = new int[Ranks];
        for (int i = 0; i < set.RankUP_Target_val.Length; i++)
            set.RankUP_Target_val[i] = 100 + 50 * i;
        // YourXPIS has five values, the same count as the five name and score rows on the results
        // canvas.
        set.YourXPIS = new[] { 50, 35, 25, 15, 10 };
        // Every entry here is below Skins, so each one indexes into the skin arrays.
        set.selected_skin = new[] { 6, 7, 8, 12, 21, 22, 23, 26 };
        set.SettingProperty = new[] { "music on", "music off", "sound on", "sound off", "vibrate on", "vibrate off" }
            .Select(n => new Texture(n)).ToArray();
        set.Tips_4_Lod = new[] { "Eat what is smaller than you to grow.", "A bigger ball can knock you out.", "Ramps give a burst of speed." };
        set.CarPosition = carPosition;
        set.CarRotation = new[] { Quaternion.identity, Quaternion.identity, Quaternion.identity, Quaternion.identity };
        // ListObj gets the first four street cells, all in column x = -60. Cell 0 (z 6) is a
        // flower, cell 1 is StreetKinds[0] with CarUnqNo 27, cell 2 is a plain item, and cell 3 is
        // StreetKinds[1] with CarUnqNo 21.
        set.ListObj = street.GetRange(0, 4).ToArray();
        set.partCal = partCal;
        // The 24 challenge rows are split into three parallel arrays that share one index.
        int challenges = Challenges.GetLength(0);
        set.ListOfMsgTOPrint = new string[challenges];
        set.allChPPr = new string[challenges];
        set.ListOfMsgTOPrint1 = new string[challenges];
        for (int i = 0; i < challenges; i++)
        {
            set.ListOfMsgTOPrint[i] = Challenges[i, 0];
            set.allChPPr[i] = Challenges[i, 1];
            set.ListOfMsgTOPrint1[i] = Challenges[i, 2];
        }
        set.PivolList = new[] { new Vector2(0, 0), new Vector2(1, 0) };

        // Passing an empty texture name leaves the texture null, so show prints nothing for this
        // picture until the code sets a texture.
        set.ChRank = Picture("RankIcon", splash, "");
        set.CurrentXP = Label("CurrentXP", splash);
        set.TargetXp = Label("TargetXP", splash);
        set.FillBar_RankUp = Fill("XPBar", splash);
        set.LastSelectedBall = Picture("SelectedBall", splash, "");
        set.USNameeee = Obj("NameField", splash).AddComponent<InputField>();
        // The name field starts locked, and Program's type action writes only while the field is
        // interactable.
        set.USNameeee.interactable = false;
        // The field's textComponent and PlayerName_TX are one Text object, so writing either one
        // changes the same label.
        set.USNameeee.textComponent = set.PlayerName_TX = Label("Name", set.USNameeee.transform);
        set.Best_Sc_TX = Label("BestScore", splash);
        set.SettingBtn = new[] { "MusicButton", "SoundButton", "VibrateButton" }
            .Select(n => Ui<RawImage>(n, splash, false).gameObject).ToArray();
        set.Alert_RankUp = Obj("RankUpAlert", splash, active: false);
        set.Alert_RankUp.AddComponent<Animation>();
        Label("RankUpText", set.Alert_RankUp.transform, "Rank up!");
        set.RankUPImg = Picture("NewRank", set.Alert_RankUp.transform, "");
        set.Alert_SkinUnlock = Obj("SkinUnlockAlert", splash, active: false);
        set.Alert_SkinUnlock.AddComponent<Animation>();
        Label("UnlockText", set.Alert_SkinUnlock.transform, "New skin unlocked!");
        set.BallIcoSkin = Picture("UnlockedSkin", set.Alert_SkinUnlock.transform, "");
        set.RateUsFull = Obj("RatePanel", splash);
        Label("RateText", set.RateUsFull.transform, "Rate us!");
        set.Sld_Star = Ui<Slider>("Stars", set.RateUsFull.transform);
        // Named by tmpSet and ballControl, but nothing writes them: kept hidden.
        set.AlertBackGround = Ui<RawImage>("AlertBackground", set.Alert_RankUp.transform, false);
        set.AlertBox = Ui<RawImage>("AlertBox", set.Alert_RankUp.transform, false);
        set.SkinUnlock = Ui<RawImage>("SkinUnlock", set.Alert_SkinUnlock.transform, false);
        set.Challenge_MSG = Label("ChallengeMessage", skinCan, "", false);
        set.obj1Nm = Label("Object1", play, "", false);
        set.obj2Nm = Label("Object2", play, "", false);
        set.obj3Nm = Label("Object3", play, "", false);

        set.Loading_Fill = Fill("LoadingBar", loading);
        set.LD_per = Label("LoadingPercent", loading);
        set.Tips_T = Label("Tip", loading);

        set.Time_3TX = Label("Countdown", play, "", false);
        // The timer and kill count start with the placeholder text 02:00 and 00.
        set.TimerT_text = Label("Timer", play, "02:00");
        set.kill_TXT = Label("Kills", play, "00");
        set.PlayeeName = Label("PlayerName", play);
        string[] places = { "First", "Second", "Third" };
        set.ig1 = new RawImage[3];
        set.bg1 = new RawImage[4];
        set.ScoreBoard_TXT = new Text[4];
        var placeNames = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            // Each place row holds a medal picture, a name and a score. The medal is disabled, not
            // deactivated, so its object stays active while show skips the graphic.
            set.bg1[i] = Ui<RawImage>(places[i] + "Row", play);
            set.ig1[i] = Picture(places[i] + "Medal", set.bg1[i].transform, "you", false);
            placeNames[i] = Label(places[i] + "Name", set.bg1[i].transform);
            set.ScoreBoard_TXT[i] = Label(places[i] + "Score", set.bg1[i].transform);
        }
        // F_posT, S_posT and T_posT are the same Text objects as the row names, not copies.
        set.F_posT = placeNames[0];
        set.S_posT = placeNames[1];
        set.T_posT = placeNames[2];
        // The player's own row takes index 3 in both bg1 and ScoreBoard_TXT, after the three place
        // rows, and it starts inactive.
        set.bg1[3] = Ui<RawImage>("PlayerRow", play, false);
        set.player_RT = Label("PlayerPlace", set.bg1[3].transform);
        set.FO_posT = Label("PlayerRowName", set.bg1[3].transform);
        set.ScoreBoard_TXT[3] = Label("PlayerRowScore", set.bg1[3].transform);
        set.remain_bx_TX = Picture("WarningBox", play, "warning", false);
        set.remain_no_TX = Label("WarningSeconds", play);
        // Unlike the labels built with active false, this one keeps its object active and turns
        // off only its Text component.
        set.remain_no_TX.enabled = false;
        set.remain_TX = Label("WarningText", play, "left");
        set.remain_TX.enabled = false;
        set.DragFg = Obj("DragHint", play, active: false);
        Label("DragText", set.DragFg.transform, "Drag to move");
        Obj("Finger", set.DragFg.transform);
        Obj("Hand", set.DragFg.transform).AddComponent<Animation>();
        set.panelTrans = Obj("RespawnPanel", play, active: false);
        set.reSp_msg_TX = Label("RespawnMessage", play, "Respawning in", false);
        set.Respawn_Time_Tx = Label("RespawnTime", play, "", false);
        set.FillImage = Fill("RespawnFill", play);
        // Fill has no active flag, so the respawn fill is deactivated after it is built.
        set.FillImage.gameObject.SetActive(false);
        set.destroy_TX = Label("DestroyedBy", play, "Destroyed by", false);
        set.enemy_nm_TX = Label("Enemy", play, "", false);
        set.Time_Out = Label("TimeUp", play, "Time up!", false);

        set.All_Ball_Select_Raw = new RawImage[Skins];
        for (int i = 0; i < Skins; i++)
            set.All_Ball_Select_Raw[i] = Picture("Skin" + i, skinCan, "selected", false);
        set.BgMSG_Challenge = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // The two challenge bubbles start inactive. Each holds a bubble picture and a
            // Challenge label.
            set.BgMSG_Challenge[i] = Obj("ChallengeBubble" + i, skinCan, active: false);
            Picture("Bubble", set.BgMSG_Challenge[i].transform, "bubble");
            Label("Challenge", set.BgMSG_Challenge[i].transform);
        }

        set.All_p_Name = new Text[5];
        set.All_p_Score = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            // The result rows are named from 1 to 5, while their array indices run from 0 to 4.
            set.All_p_Name[i] = Label("Name" + (i + 1), results);
            set.All_p_Score[i] = Label("Score" + (i + 1), results);
        }
        set.Top_Rank = new RawImage[3];
        for (int i = 0; i < 3; i++)
        {
            // The medals start disabled, and each one has its own Animation.
            set.Top_Rank[i] = Picture("Medal" + (i + 1), results, "medal " + (i + 1), false);
            set.Top_Rank[i].gameObject.AddComponent<Animation>();
        }
        set.Out_Of_Top = new RawImage[2];
        for (int i = 0; i < 2; i++)
        {
            // Badges 4 and 5 carry the Animation on their own object, while the picture inside
            // starts disabled. Out_Of_Top[0] is place 4.
            GameObject badge = Obj("PlaceBadge" + (i + 4), results);
            badge.AddComponent<Animation>();
            set.Out_Of_Top[i] = Picture("Place" + (i + 4), badge.transform, "place " + (i + 4), false);
        }

        // The player's ball: 7 children, child 1 the trail and 2 to 6 the style meshes.
        GameObject player = Obj("Player");
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        player.AddComponent<MeshRenderer>();
        // The children are added in this order so that Body is child 0, Trail child 1 and Style2
        // to Style6 children 2 to 6. Adding a child earlier would shift those indices.
        Obj("Body", player.transform);
        Obj("Trail", player.transform, active: false).AddComponent<TrailRenderer>();
        for (int i = 2; i < 7; i++)
            Obj("Style" + i, player.transform, active: false).AddComponent<MeshRenderer>();
        ballControl ball = player.AddComponent<ballControl>();
        ball.Atlas_Matsl = atlas; ball.Trans_Manual = seeThrough; ball.WareMain = wareMain; ball.WareTrans = wareTrans; ball.WareChild = wareChild; ball.WareChildT = wareChildT;
        ball.Black = new Material("Black");
        ball.playerShadow = Obj("PlayerShadow");
        ball.playerCrow = Obj("PlayerCrown");
        ball.skidMarksController = skidMarks;
        ball.speed = 2;
        ball.sState = true;
        ball.CM = cam;
        ball.wallParti = wallParti;
        ball.carParti = carParti;
        ball.Bound_wall = boundWall;
        ball.indicatoR = Picture("Direction", play, "arrow");
        ball.SizeUpFill = Ui<Image>("SizeUpFill", play, false);
        ball.sizeUp = Label("SizeUp", play, "", false);
        ball.sizeUp.gameObject.AddComponent<Animation>();
        ball.InAir = Label("InAir", play, "In the air!", false);
        ball.InAir.gameObject.AddComponent<Animation>();
        ball.PointCollector = Obj("Points", play);
        // Ten animated Point labels sit under one Points object.
        for (int i = 0; i < 10; i++)
            Label("Point" + i, ball.PointCollector.transform).gameObject.AddComponent<Animation>();
        set.player = player;

        // The rivals: two Normal (the last one already big), one Search and one Petrol.
        var ballAi = Obj("AiSpawner").AddComponent<BallAi>();
        // Path builds a 20-unit square around its centre, starting at the near-left corner and
        // going round. For example, Path(-40, 90) goes (-50, 80), (-30, 80), (-30, 100), (-50,
        // 100).
        ballAi.path1 = Path(-40, 20);
        ballAi.path2 = Path(40, 20);
        ballAi.path3 = Path(-40, 90);
        ballAi.path4 = Path(40, 90);
        ballAi.path10 = Path(0, 60);
        ballAi.path11 = Path(0, 30);
        var setups = new (ai_type type, Vector3 at, int mass)[]
        {
            (ai_type.Normal, new Vector3(-40, 0, 40), 10), (ai_type.Search, new Vector3(40, 0, 40), 10),
            (ai_type.Petrol, ballAi.path3[0].position, 10), (ai_type.Normal, new Vector3(0, 0, 100), 90),
        };
        // CanvasController.OnPlayGame gets AiBehave from each entry of set.Ai, so each rival added
        // here must carry AiBehave.
        set.Ai = new GameObject[setups.Length];
        // The player's crown goes first, so rival i's crown ends up at index i + 1 of AllCrown.
        var crowns = new List<GameObject> { ball.playerCrow };
        for (int i = 0; i < setups.Length; i++)
        {
            GameObject rival = Obj("Rival" + i, null, setups[i].at.x, setups[i].at.z);
            rival.tag = "AiB";
            NavMeshAgent agent = rival.AddComponent<NavMeshAgent>();
            agent.speed = 20;
            rival.AddComponent<Rigidbody>();
            rival.AddComponent<Collider>();
            rival.AddComponent<MeshRenderer>();
            // The AiBehave line below stores the ai_type as its int: Normal is 0, Search 1 and
            // Petrol 2.
            AiBehave ai = rival.AddComponent<AiBehave>();
            ai.Atlas_Matsl = atlas; ai.Trans_Manual = seeThrough; ai.WareMain = wareMain; ai.WareTrans = wareTrans; ai.WareChild = wareChild; ai.WareChildT = wareChildT;
            ai.myNo = i;
            ai.typeOFA = (int)setups[i].type;
            ai.AiMass = setups[i].mass;
            ai.wallParti = wallParti;
            ai.carParti = carParti;
            ai.clr = new[] { new Color(1, 0, 0), new Color(0, 0, 1) };
            ai.ShadowA = Obj("Rival" + i + "Shadow", null, setups[i].at.x, setups[i].at.z);
            // followTo sets MatStatus only when the shadow has a Renderer that is visible, which
            // is why the shadow gets a MeshRenderer.
            ai.ShadowA.AddComponent<MeshRenderer>();
            ai.ShadowA.AddComponent<followTo>().target = rival.transform;
            // Each shadow gets five inactive style meshes, indexed 0 to 4.
            for (int s = 0; s < 5; s++)
                Obj("Style" + s, ai.ShadowA.transform, active: false).AddComponent<MeshRenderer>();
            ai.MyCrown = Obj("Rival" + i + "Crown", null, setups[i].at.x, setups[i].at.z);
            ai.MyCrown.AddComponent<followTo>().target = rival.transform;
            crowns.Add(Obj("Crown", ai.MyCrown.transform));
            // The rival's name TextMesh sits two levels down, on Name under Label under the rival.
            ai.AinAm = Obj("Name", Obj("Label", rival.transform).transform).AddComponent<TextMesh>();
            if (setups[i].type == ai_type.Search)
                rival.AddComponent<TargetSearch>().area = 30;
            set.Ai[i] = rival;
        }
        set.AllCrown = crowns.ToArray();

        // The Petrol rivals that BallAi spawns, each by a yard of things to absorb.
        ballAi.spawnP = new Transform[4];
        ballAi.AiPlayer = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // For i = 0 to 3 the spawns fall at x -80, -40, 40 and 80. The extra 40 from i = 2 on
            // skips x 0. All four sit at z -20.
            float x = -80 + 40 * i + (i > 1 ? 40 : 0), z = -20;
            ballAi.spawnP[i] = Obj("PetrolSpawn" + i, null, x, z).transform;
            GameObject bomb = Item("Bomb", null, x, z, 1, 0);
            bomb.AddComponent<ParticleSystem>();
            // Grenade.Explode plays a ParticleSystem taken from its own object, so the bomb needs
            // both components on the same object.
            bomb.AddComponent<Grenade>();
            Item("Bottle", null, x + 2, z, 1, 0.5f, 41);
            // This barrel copies the street barrels' blast kind: mass 3, metal 2.6 and a Blast
            // child.
            Blast(Item("Barrel", null, x - 2, z, 3, 2.6f));
            Item("Item", null, x, z + 2, 1, 0);
            Item("Item", null, x, z - 2, 1, 0);
            // The Petrol rival is built at the origin and marked as a prefab. It is stored for
            // BallAi, not placed in the town.
            GameObject petrol = Obj("PetrolRival" + i);
            petrol.tag = "AiB";
            petrol.AddComponent<NavMeshAgent>();
            petrol.AddComponent<Rigidbody>();
            Collider reach = petrol.AddComponent<Collider>();
            // A radius-3 trigger gives the Petrol rival its reach.
            reach.radius = 3;
            reach.isTrigger = true;
            AiPetrol ap = petrol.AddComponent<AiPetrol>();
            ap.Atlas_Matsl = atlas; ap.Trans_Manual = seeThrough; ap.WareMain = wareMain; ap.WareTrans = wareTrans; ap.WareChild = wareChild; ap.WareChildT = wareChildT;
            ap.AiMass = 80;
            ap.wallParti = wallParti;
            ap.carParti = carParti;
            // Unlike a normal rival's shadow, this one is a plain child without a renderer or
            // followTo.
            ap.ShadowA = Obj("Shadow", petrol.transform);
            Host.MarkPrefab(petrol);
            ballAi.AiPlayer[i] = petrol;
        }
    }

    static GameObject Obj(string name, Transform parent = null, float x = 0, float z = 0, bool active = true)
    {
        // Every object is created at height 0; x and z are local to the parent, or to the world
        // when the parent is null.
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, 0, z);
        // Activation comes last, so an object built with active false is still fully placed and
        // parented.
        go.SetActive(active);
        return go;
    }

    /// <summary>An eatable object: tag SmI, a trigger sphere and its objectScript values.</summary>
    static GameObject Item(string name, Transform parent, float x, float z, int mass, float metal, int carUnqNo = 0, float radius = 1)
    {
        // Every item is tagged SmI, and objectScript stores its mass, metal and CarUnqNo. The
        // radius defaults to 1; only the structures at 4 and the walls at 2 change it.
        GameObject go = Obj(name, parent, x, z);
        go.tag = "SmI";
        Collider sphere = go.AddComponent<Collider>();
        sphere.radius = radius;
        sphere.isTrigger = true;
        objectScript data = go.AddComponent<objectScript>();
        data.BallMass = mass;
        data.metal = metal;
        data.CarUnqNo = carUnqNo;
        return go;
    }

    static void Blast(GameObject target)
    {
        // The Blast is a child at the target's origin, holding a ParticleSystem and a Grenade on
        // one object, as Grenade.Explode needs.
        GameObject blast = Obj("Blast", target.transform);
        blast.AddComponent<ParticleSystem>();
        blast.AddComponent<Grenade>();
    }

    static GameObject Effects(string name, int count)
    {
        // Effects names each child after the group plus its index, such as WallEffects0.
        GameObject group = Obj(name);
        for (int i = 0; i < count; i++)
            Obj(name + i, group.transform).AddComponent<ParticleSystem>();
        return group;
    }

    static Transform[] Path(float x, float z)
    {
        var points = new Transform[4];
        for (int i = 0; i < 4; i++)
            points[i] = Obj("Waypoint", null, x + (i == 1 || i == 2 ? 10 : -10), z + (i < 2 ? -10 : 10)).transform;
        return points;
    }

    static Texture[] Textures(string prefix, int first, int count)
    {
        var textures = new Texture[count];
        for (int i = 0; i < count; i++)
            textures[i] = new Texture(prefix + (first + i));
        return textures;
    }

    /// <summary>
    /// Ui passes the active flag to the object, so active false deactivates the whole object rather
    /// than the component.
    /// </summary>
    static T Ui<T>(string name, Transform parent, bool active = true) where T : Component =>
        Obj(name, parent, active: active).AddComponent<T>();

    static Text Label(string name, Transform parent, string text = "", bool active = true)
    {
        Text label = Ui<Text>(name, parent, active);
        // An empty text prints as just the name and a colon in show.
        label.text = text;
        return label;
    }

    static RawImage Picture(string name, Transform parent, string texture, bool enabled = true)
    {
        // Pictures always keep their object active. The enabled flag toggles only the RawImage,
        // and an empty texture name gives a null texture, which show skips.
        RawImage picture = Ui<RawImage>(name, parent);
        picture.texture = texture == "" ? null : new Texture(texture);
        picture.enabled = enabled;
        return picture;
    }

    static Image Fill(string name, Transform parent)
    {
        Image fill = Ui<Image>(name, parent);
        // Bars start empty, so show prints them as fill 0.
        fill.fillAmount = 0;
        return fill;
    }
}
