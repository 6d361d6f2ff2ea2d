// One short test for each job of shared/jobs.md, played through the start's scene.
using System.Linq;
using ControlFreak2;
using PathologicalGames;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test first calls Play.NewGame, Play.Load or PlayerPrefs.DeleteAll, because PlayerPrefs is
/// static and keeps its keys from one test to the next unless cleared. The asserts read the scene's
/// singletons tmpSet.inst, CanvasController.instant and FollowP.instance, which are new objects
/// after the scene is built again.
/// </summary>
public class JobTests
{
    [Fact]
    public void Load_shows_rank_xp_ball_name_and_best_score_and_counts_the_day()
    {
        // Clears the in-memory keys so that counts such as countofdays start from nothing, read as
        // 0.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("IconSelect", 4);
        PlayerPrefs.SetInt("FirstUser", 1);
        PlayerPrefs.SetString("UsName", "Ann");
        PlayerPrefs.SetInt("BestInAll", 77);
        Play.LoadWithXp(2, 40, 40);
        tmpSet set = tmpSet.inst;
        Assert.Equal("2", set.ChRank.texture.name);
        Assert.Equal("40", set.CurrentXP.text);
        // The same 150 target shows up in the rank-up test, where 30 of 150 fills the bar to 0.2.
        Assert.Equal("150", set.TargetXp.text);
        // ALLIcon is indexed by the IconSelect value set above, 4.
        Assert.Same(set.ALLIcon[4], set.LastSelectedBall.texture);
        Assert.Equal("Ann", set.PlayerName_TX.text);
        Assert.Equal("77", set.Best_Sc_TX.text);
        // The day counter goes from unset, read as 0, to 1 on this first load.
        Assert.Equal(1, PlayerPrefs.GetInt("countofdays"));
    }

    [Fact]
    public void Start_loads_with_a_tip_then_counts_down_and_starts_the_round()
    {
        Play.NewGame();
        tmpSet set = tmpSet.inst;
        CanvasController canvases = CanvasController.instant;
        set.Start_PlayArea_Canvas();
        // At 0.3 s the loading canvas is up at 40%, and the tip it shows must be one of
        // Tips_4_Lod.
        Host.Run(0.3f);
        Assert.True(canvases.Loading_Can.activeSelf);
        Assert.Contains(set.Tips_T.text, set.Tips_4_Lod);
        Assert.Equal("40%", set.LD_per.text);
        // With 1.6 s more, 1.9 s in all, the play area is shown with the countdown at 3 while
        // canvasState is still false.
        Host.Run(1.6f);
        Assert.True(canvases.playArea_Can.activeSelf);
        Assert.Equal("3", set.Time_3TX.text);
        Assert.False(canvases.canvasState);
        // After 4 more seconds the countdown is over: canvasState, the ball's state and activateCM
        // are true, and every rival has a nonempty ainame.
        Host.Run(4);
        Assert.True(canvases.canvasState);
        Assert.True(Play.Ball.state);
        Assert.True(FollowP.instance.activateCM);
        Assert.All(set.Ai, ai => Assert.NotEqual("", ai.GetComponent<AiBehave>().ainame));
        Assert.Same(set.All_Ball_Sin_Mat[0], Play.Ball.GetComponent<MeshRenderer>().material.mainTexture);
        // One more frame lets the follow camera catch up, so it sits at the ball's position plus
        // its offset, within the 1e-5 tolerance of Vector3 equality.
        Host.Frame();
        Assert.Equal(Play.Ball.transform.position + FollowP.instance.offset, FollowP.instance.transform.position);
    }

    /// <summary>
    /// The stick held fully right must move the ball toward +x for side 0, -x for side 1, -z for
    /// side 2 and +z for side 3. Each row gives the expected sign on x and on z.
    /// </summary>
    [Theory]
    [InlineData(0, 1, 0)]
    [InlineData(1, -1, 0)]
    [InlineData(2, 0, -1)]
    [InlineData(3, 0, 1)]
    public void The_stick_rolls_the_ball_remapped_for_each_camera_side(int side, int east, int north)
    {
        Play.NewGame();
        Play.StartRound();
        // The camera side is set after StartRound, so it picks which row of the remap applies.
        FollowP.instance.playerNcamRD = side;
        Vector3 from = Play.Ball.transform.position;
        CF2Input.SetAxis("Horizontal", 1);
        Host.Run(0.2f);
        Vector3 moved = Play.Ball.transform.position - from;
        // Rounding before Sign makes drift count as 0, so only a move of more than half a unit
        // counts. For example, 0.3 rounds to 0 and 0.7 rounds to 1.
        Assert.Equal(east, System.Math.Sign(System.Math.Round(moved.x)));
        Assert.Equal(north, System.Math.Sign(System.Math.Round(moved.z)));
    }

    [Fact]
    public void Rolling_over_small_items_eats_them_and_raises_the_leaderboard_score()
    {
        Play.NewGame();
        Play.StartRound();
        CF2Input.SetAxis("Vertical", 1);
        Host.Run(1);
        CF2Input.SetAxis("Vertical", 0);
        Host.Run(1);
        // At least 3 items must be eaten. The mass then shows in leaderboard row 3, a +1 text
        // appears under PointCollector, and Dest30It has reached at least 3.
        Assert.True(Play.Ball.myMass >= 3);
        Assert.Equal(Play.Ball.myMass.ToString(), tmpSet.inst.ScoreBoard_TXT[3].text);
        Assert.Contains(Play.Ball.PointCollector.GetComponentsInChildren<Text>(), t => t.text == "+1");
        Assert.True(PlayerPrefs.GetInt("Dest30It") >= 3);
    }

    [Fact]
    public void Reaching_mass_80_grows_the_ball_shadow_view_trail_and_skid_marks()
    {
        Play.NewGame();
        Play.StartRound();
        ballControl ball = Play.Ball;
        ball.myMass = 80;
        // The offset is read before the growth so the assert can check that it moved by exactly
        // (0, 1, -1).
        Vector3 offset = FollowP.instance.offset;
        Play.Item(ball, 1, 0);
        Host.Run(2);
        // The third argument rounds both values to that many decimals before comparing. For
        // example, a scale of 4.96 becomes 5.0 and passes.
        Assert.Equal(5, ball.transform.localScale.x, 1);
        Assert.Equal(1.8f, ball.playerShadow.transform.localScale.x, 3);
        Assert.True(ball.CM.fieldOfView > 40);
        Assert.Equal(offset + new Vector3(0, 1, -1), FollowP.instance.offset);
        Assert.Equal(4, Skidmarks.instab.MARK_WIDTH, 3);
        Assert.Equal(6, ball.transform.GetChild(1).GetComponent<TrailRenderer>().widthMultiplier);
        Assert.Equal("Size Up 1+", ball.sizeUp.text);
    }

    [Fact]
    public void Touching_a_smaller_rival_takes_it_out_for_5_seconds_and_shows_the_kill()
    {
        Play.NewGame();
        Play.StartRound();
        ballControl ball = Play.Ball;
        // Mass 100 makes the player the bigger of the two. Putting the rival on the ball lets the
        // next frame's contact decide the kill.
        ball.myMass = 100;
        GameObject rival = tmpSet.inst.Ai[0];
        rival.transform.position = ball.transform.position;
        Host.Frame();
        Assert.False(rival.activeSelf);
        // The kill count is shown with two digits, 01 after the first kill.
        Assert.Equal("01", tmpSet.inst.kill_TXT.text);
        // tmpMass plus the growth of myMass over 100 must total 10, whether the gain is already in
        // myMass or still waits in tmpMass. For example, myMass 104 with tmpMass 6 passes.
        Assert.Equal(10, ball.tmpMass + ball.myMass - 100);
        // The ball leaves the kill spot before the 5.1 s wait, which is just past the 5 s the
        // rival stays out.
        ball.transform.position = new Vector3(5, 0, -3);
        Host.Run(5.1f);
        Assert.True(rival.activeSelf);
        Assert.True(Play.Rival(0).ShadowA.activeSelf);
    }

    [Fact]
    public void A_bigger_rival_knocks_the_player_out_and_the_player_is_back_after_3_seconds()
    {
        Play.NewGame();
        Play.StartRound();
        ballControl ball = Play.Ball;
        // The material is read before the knock-out so the same object can be checked after the
        // respawn.
        Material own = ball.GetComponent<MeshRenderer>().material;
        // Ai[3] is used as the rival bigger than a fresh player; the leaderboard test also expects
        // Rival(3) to lead at the start.
        GameObject big = tmpSet.inst.Ai[3];
        big.transform.position = ball.transform.position;
        Host.Frame();
        // While knocked out, the ball is tagged Dummy with state false, and the panel names the
        // rival that did it.
        Assert.Equal("Dummy", ball.tag);
        Assert.False(ball.state);
        Assert.True(tmpSet.inst.panelTrans.activeSelf);
        Assert.Equal(big.name, tmpSet.inst.enemy_nm_TX.text);
        // At 1 s the respawn count shows 3 and the ball wears Black. 2.1 s later, 3.1 s in all,
        // the tag, the state and the ball's own material are back.
        Host.Run(1);
        Assert.Equal("3", tmpSet.inst.Respawn_Time_Tx.text);
        Assert.Same(ball.Black, ball.GetComponent<MeshRenderer>().material);
        Host.Run(2.1f);
        Assert.Equal("Player", ball.tag);
        Assert.True(ball.state);
        Assert.Same(own, ball.GetComponent<MeshRenderer>().material);
    }

    [Fact]
    public void Petrol_rivals_appear_after_3_seconds_absorb_their_yard_and_grow()
    {
        Play.NewGame();
        // No AiPetrol exists right after NewGame; the 3.1 s run passes its 3 s delay.
        Assert.Null(Object.FindObjectOfType<AiPetrol>());
        Host.Run(3.1f);
        AiPetrol petrol = Object.FindObjectOfType<AiPetrol>();
        // It appears with mass 87 and scale 5, Effect4(Clone) is active, and Bottle and Bomb are
        // hidden. The effect is off again 5 s later.
        Assert.Equal(87, petrol.AiMass);
        Assert.Equal(5, petrol.transform.localScale.x);
        Assert.True(Play.Find("Effect4(Clone)").activeSelf);
        Assert.False(Play.Find("Bottle").activeSelf);
        Assert.False(Play.Find("Bomb").activeSelf);
        Host.Run(5);
        Assert.False(Play.Find("Effect4(Clone)").activeSelf);
    }

    [Fact]
    public void The_leaderboard_shows_the_top_three_the_players_place_and_crowns_the_leader()
    {
        Play.NewGame();
        Play.StartRound();
        tmpSet set = tmpSet.inst;
        // At the start Rival(3) leads, row bg1[3] is shown, the player's place reads 5, and
        // AllCrown[4] is lit rather than AllCrown[0].
        Assert.Equal(Play.Rival(3).ainame, set.F_posT.text);
        Assert.True(set.bg1[3].gameObject.activeSelf);
        Assert.Equal("5", set.player_RT.text);
        Assert.True(set.AllCrown[4].activeSelf);
        Assert.False(set.AllCrown[0].activeSelf);
        // Mass 1000 puts the player on top. 0.1 s is enough for the board to refresh, so Player
        // leads, ig1[0] is on, bg1[3] is hidden and AllCrown[0] is lit.
        Play.Ball.myMass = 1000;
        Host.Run(0.1f);
        Assert.Equal("Player", set.F_posT.text);
        Assert.True(set.ig1[0].enabled);
        Assert.False(set.bg1[3].gameObject.activeSelf);
        Assert.True(set.AllCrown[0].activeSelf);
    }

    [Fact]
    public void The_round_warns_at_60_and_30_seconds_then_shows_the_results_and_awards_xp()
    {
        Play.NewGame();
        Play.StartRound();
        tmpSet set = tmpSet.inst;
        // At 60.5 s into the round the 60s warning shows, and 30 s later the 30s one. After 33 s
        // more, 123.5 s in all, the results canvas is up.
        Host.Run(60.5f);
        Assert.True(set.remain_no_TX.enabled);
        Assert.Equal("60s", set.remain_no_TX.text);
        Host.Run(30);
        Assert.Equal("30s", set.remain_no_TX.text);
        Host.Run(33);
        Assert.True(CanvasController.instant.Time_out_Can.activeSelf);
        Assert.False(CanvasController.instant.canvasState);
        // pos_of_pla is the player's 0-based row in the results. Rows 0 to 2 light Top_Rank, and
        // later rows index Out_Of_Top from 0; for example, place 4 checks Out_Of_Top[1].
        int place = set.pos_of_pla;
        Assert.Equal("Player", set.All_p_Name[place].text);
        Assert.Equal(PlayerPrefs.GetInt("BestInAll") + " pts", set.All_p_Score[place].text);
        Assert.True(place <= 2 ? set.Top_Rank[place].enabled : set.Out_Of_Top[place - 3].enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalNoOfGM"));
        // One game is counted, and the saved XP equals what YourXPIS gives for that place.
        Assert.Equal(set.YourXPIS[place], PlayerPrefs.GetInt("MyXPLvL"));
    }

    [Fact]
    public void Enough_xp_ranks_up_on_the_next_load_to_the_top_rank_and_levels_the_rivals_up()
    {
        PlayerPrefs.DeleteAll();
        // With these numbers the load must rank up from 1 to 2, leave 30 XP and fill the bar to 30
        // / 150 = 0.2.
        Play.LoadWithXp(1, 90, 130);
        Host.Run(1.5f);
        tmpSet set = tmpSet.inst;
        Assert.True(set.Alert_RankUp.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("MyCurretXP_LVL"));
        Assert.Equal("2", set.ChRank.texture.name);
        Assert.Equal(30, PlayerPrefs.GetInt("MyXPLvL"));
        Assert.Equal("30", set.CurrentXP.text);
        Assert.Equal(30f / 150, set.FillBar_RankUp.fillAmount);
        // The rank-up also saves Ai_Speed 30, which the next round's rival NavMeshAgents take as
        // their speed.
        Assert.Equal(30, PlayerPrefs.GetFloat("Ai_Speed"));
        // The route array of Rival(2) is kept so the test can check that StartRound reuses that
        // same object.
        Transform[] route = Play.Rival(2).points;
        Assert.NotEmpty(route);
        // Play_Nice closes the rank-up alert within 0.6 s.
        set.Play_Nice();
        Host.Run(0.6f);
        Assert.False(set.Alert_RankUp.activeSelf);
        Play.StartRound();
        Assert.Same(route, Play.Rival(2).points);
        Assert.Equal(30, tmpSet.inst.Ai[0].GetComponent<NavMeshAgent>().speed);
        // A second load with larger numbers must land on rank 25, both saved and shown as the rank
        // texture's name.
        Play.LoadWithXp(25, 1290, 1310);
        Host.Run(1.5f);
        Assert.Equal(25, PlayerPrefs.GetInt("MyCurretXP_LVL"));
        Assert.Equal("25", tmpSet.inst.ChRank.texture.name);
    }

    [Fact]
    public void A_locked_skin_shows_its_challenge_and_an_unlocked_one_is_worn_next_round()
    {
        Play.NewGame();
        tmpSet set = tmpSet.inst;
        set.Start_Ball_Skin_Canvas();
        Assert.True(CanvasController.instant.Ball_Skin_Can.activeSelf);
        // Skin 3 is free and is saved at once as IconSelect.
        set.OnClick_Ball(3);
        Assert.Equal(3, PlayerPrefs.GetInt("IconSelect"));
        // With 4 games played, locked skin 7 shows its challenge as 4/20 games and leaves
        // IconSelect at 3.
        PlayerPrefs.SetInt("TotalNoOfGM", 4);
        set.OnClick_Ball(7);
        Assert.True(set.BgMSG_Challenge[1].activeSelf);
        Assert.Equal("Play <color=black>4</color>/20 games", set.BgMSG_Challenge[1].transform.GetChild(1).GetComponent<Text>().text);
        Assert.Equal(3, PlayerPrefs.GetInt("IconSelect"));
        // Setting Skin7 to 1 unlocks it, so the same click now selects it.
        PlayerPrefs.SetInt("Skin7", 1);
        set.OnClick_Ball(7);
        Assert.Same(set.ALLIcon[7], set.LastSelectedBall.texture);
        // Closing the skin canvas returns to the splash canvas. The next round's ball wears
        // texture 7 and shows its child 5.
        set.OnClose_SkinCan();
        Assert.True(CanvasController.instant.Splash_Can.activeSelf);
        Play.StartRound();
        Assert.Same(set.All_Ball_Sin_Mat[7], Play.Ball.GetComponent<MeshRenderer>().material.mainTexture);
        Assert.True(Play.Ball.transform.GetChild(5).gameObject.activeSelf);
    }

    [Fact]
    public void A_second_day_unlocks_skin_6_and_the_next_load_offers_it()
    {
        PlayerPrefs.DeleteAll();
        // Starting from countofdays 1, a single load is enough to save Skin6 as 1.
        PlayerPrefs.SetInt("countofdays", 1);
        Play.Load();
        Assert.Equal(1, PlayerPrefs.GetInt("Skin6"));
        // The unlock alert appears on the following load, 0.5 s in, with skin 6's icon. play_Use
        // closes it and selects skin 6.
        Play.Load();
        Host.Run(0.5f);
        tmpSet set = tmpSet.inst;
        Assert.True(set.Alert_SkinUnlock.activeSelf);
        Assert.Same(set.ALLIcon[6], set.BallIcoSkin.texture);
        set.play_Use();
        Assert.False(set.Alert_SkinUnlock.activeSelf);
        Assert.Equal(6, PlayerPrefs.GetInt("IconSelect"));
    }

    [Fact]
    public void Settings_toggle_and_are_saved_and_vibration_follows_them()
    {
        Play.NewGame();
        tmpSet set = tmpSet.inst;
        // One click each on music, sound and vibration saves musiC and sounD as 1 and shows the
        // vibrate off texture.
        set.OnClick_Setting();
        Assert.True(set.SettingBtn[2].activeSelf);
        set.OnClickMusic();
        set.OnClickSound();
        set.OnClickVibrate();
        Assert.Equal(1, PlayerPrefs.GetInt("musiC"));
        Assert.Equal(1, PlayerPrefs.GetInt("sounD"));
        Assert.Equal("vibrate off", set.SettingBtn[2].GetComponent<RawImage>().texture.name);
        set.OnClick_Setting();
        Assert.False(set.SettingBtn[2].activeSelf);
        // In play an eaten item is still hidden, but no vibrate line may be written, since the
        // Vibration stub prints each call to standard output.
        CanvasController.instant.OnPlayGame();
        GameObject item = Play.Item(Play.Ball, 1, 0);
        Assert.DoesNotContain("vibrate", Play.Output(() => Host.Frame()));
        Assert.False(item.activeSelf);
        // After a reload the music button still shows music off, read back from the saved key.
        Play.Load();
        tmpSet.inst.OnClick_Setting();
        Assert.Equal("music off", tmpSet.inst.SettingBtn[0].GetComponent<RawImage>().texture.name);
    }

    [Fact]
    public void An_empty_name_plays_as_Player_and_a_typed_name_is_saved()
    {
        Play.NewGame();
        Play.StartRound();
        // With an empty name the ball plays as Player.
        Assert.Equal("Player", Play.Ball.Myname);
        Play.Load();
        // Editing makes the name field interactable. The typed text is used at the next StartRound
        // and shown again after another load, so it has been saved.
        tmpSet.inst.OnClick_EditNm();
        Assert.True(tmpSet.inst.USNameeee.interactable);
        tmpSet.inst.USNameeee.text = "Zed";
        Play.StartRound();
        Assert.Equal("Zed", Play.Ball.Myname);
        Play.Load();
        Assert.Equal("Zed", tmpSet.inst.PlayerName_TX.text);
    }

    [Fact]
    public void Play_again_reloads_the_scene()
    {
        Play.NewGame();
        Play.StartRound();
        tmpSet old = tmpSet.inst;
        old.Play_Again();
        // LoadScene only asks Host for a reload; the frame that follows rebuilds the scene, giving
        // a new tmpSet, the splash canvas and canvasState false.
        Host.Frame();
        Assert.NotSame(old, tmpSet.inst);
        Assert.True(CanvasController.instant.Splash_Can.activeSelf);
        Assert.False(CanvasController.instant.canvasState);
    }

    [Fact]
    public void The_privacy_link_the_review_at_rank_14_and_the_rate_panel()
    {
        Play.NewGame();
        // The privacy link and the review request are checked in the text that Play.Output returns
        // for each action.
        Assert.Contains("open URL http://studio.example/1/Privacy_policy.php", Play.Output(tmpSet.inst.Privacy_polish));
        tmpSet.inst.CloseRate();
        Assert.False(tmpSet.inst.RateUsFull.activeSelf);
        // Rank 14 must request a review on load, and rank 15 must not.
        PlayerPrefs.SetInt("MyCurretXP_LVL", 14);
        Assert.Contains("review requested", Play.Output(Play.Load));
        PlayerPrefs.SetInt("MyCurretXP_LVL", 15);
        Assert.DoesNotContain("review requested", Play.Output(Play.Load));
    }

    [Fact]
    public void Stop_ads_keeps_ads_while_the_store_answers_unpaid_and_removes_them_when_paid()
    {
        Play.NewGame();
        PlayerPrefs.SetInt("TotalNoOfGM", 3);
        // With 3 games played and the store answering unpaid, Stop Ads changes nothing, and
        // Show_AD still prints an interstitial.
        tmpSet.inst.OnClick_StopAds();
        Assert.Contains("ad: interstitial shown", Play.Output(tmpSet.inst.Show_AD));
        // The store answers paid only around the second click. The finally block resets it so
        // later tests see it unpaid even if the click throws.
        Store.AnswerPaidInTest(true);
        try
        {
            tmpSet.inst.OnClick_StopAds();
        }
        finally
        {
            Store.AnswerPaidInTest(false);
        }
        // Once paid, Show_AD must print nothing, even with the game count moved to 6.
        PlayerPrefs.SetInt("TotalNoOfGM", 6);
        Assert.Equal("", Play.Output(tmpSet.inst.Show_AD));
    }

    [Fact]
    public void Effects_set_the_ramp_raise_particles_at_speed_and_quality_drops_on_slow_frames()
    {
        Play.NewGame();
        ColorCorrectionEffect effect = Object.FindObjectOfType<ColorCorrectionEffect>();
        // The effect's ramp must be set on its material as _RampTex.
        Assert.Same(effect.textureRamp, effect.material.GetTexture("_RampTex"));
        ParticleSystem rain = Object.FindObjectOfType<ParticleAmountIncreaser>().GetComponent<ParticleSystem>();
        // After 2 s the rain emits, and quality starts at the last, highest index of names.
        Host.Run(2);
        Assert.True(rain.emissionRate > 0);
        int best = QualitySettings.names.Length - 1;
        Assert.Equal(best, QualitySettings.GetQualityLevel());
        // With a second argument of 0.1, the slow frames of the test's name, 4.5 s keep the
        // quality. One second more, 5.5 s in all, drops it one level while the emission stays as
        // it was.
        Host.Run(4.5f, 0.1f);
        Assert.Equal(best, QualitySettings.GetQualityLevel());
        float emission = rain.emissionRate;
        Host.Run(1, 0.1f);
        Assert.Equal(best - 1, QualitySettings.GetQualityLevel());
        Assert.Equal(emission, rain.emissionRate);
    }
}
