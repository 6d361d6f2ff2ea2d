// The rules and branches that the jobs rest on, grouped by part.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts a fresh game, puts an item on the ball with Play.Item, runs one Host.Frame so
/// the touch happens, and then reads the result from the objects and from PlayerPrefs.
/// </summary>
public class EatingRuleTests
{
    /// <summary>A new game with the round started at once and the player at this mass.</summary>
    internal static void Begin(int playerMass)
    {
        // OnPlayGame starts the round at once, so the tests skip Play.StartRound and the six
        // seconds it runs.
        Play.NewGame();
        CanvasController.instant.OnPlayGame();
        Play.Ball.myMass = playerMass;
    }

    /// <summary>
    /// Each pair of rows brackets one threshold. A mass-2, metal-1.6 item needs a player above 80
    /// (80 fails, 81 eats). A mass-3, metal-2 item needs above 180, and metal 3 needs 320. The rows
    /// 500/5/3f (not eaten) and 400/5/4f (eaten) show that the metal value, not the item's mass,
    /// picks the tier.
    /// </summary>
    [Theory]
    [InlineData(80, 2, 1.6f, false)]
    [InlineData(81, 2, 1.6f, true)]
    [InlineData(180, 3, 2f, false)]
    [InlineData(181, 3, 2f, true)]
    [InlineData(319, 4, 3f, false)]
    [InlineData(320, 4, 3f, true)]
    [InlineData(500, 5, 3f, false)]
    [InlineData(400, 5, 4f, true)]
    [InlineData(449, 7, 4f, false)]
    [InlineData(799, 15, 7f, false)]
    [InlineData(800, 15, 7f, true)]
    public void Each_tier_needs_its_player_mass_and_metal(int playerMass, int mass, float metal, bool eaten)
    {
        Begin(playerMass);
        GameObject item = Play.Item(Play.Ball, mass, metal);
        // Play.Item's item is only touched on the next frame, so one frame must run before
        // checking.
        Host.Frame();
        // An eaten item is deactivated, and its BallMass goes into tmpMass, which otherwise stays
        // 0.
        Assert.Equal(!eaten, item.activeSelf);
        Assert.Equal(eaten ? mass : 0, Play.Ball.tmpMass);
    }

    /// <summary>
    /// The object's name picks the pair of ballControl material fields to expect: a plain item uses
    /// Trans_Manual and then Atlas_Matsl, and the two warehouse names use their own pairs.
    /// </summary>
    [Theory]
    [InlineData("TestItem", "Trans_Manual", "Atlas_Matsl")]
    [InlineData("warehouse_Main", "WareTrans", "WareMain")]
    [InlineData("warehouse_Child", "WareChildT", "WareChild")]
    public void A_structure_too_big_turns_see_through_and_is_restored_on_exit(string name, string seeThrough, string restored)
    {
        // At mass 100, a mass-4, metal-3 item is below the 320 the eating table needs, so it is
        // too big and is made see-through instead of eaten.
        Begin(100);
        GameObject building = Play.Item(Play.Ball, 4, 3f, name: name);
        Host.Frame();
        // Reads the public ballControl field named by the row through reflection. A wrong name
        // gives null from GetField and an exception from GetValue.
        Material Field(string field) => (Material)typeof(ballControl).GetField(field).GetValue(Play.Ball);
        Assert.Same(Field(seeThrough), building.GetComponent<MeshRenderer>().material);
        // Moving it 10 units along x ends the contact, so the next frame is its exit.
        building.transform.position += new Vector3(10, 0, 0);
        Host.Frame();
        Assert.Same(Field(restored), building.GetComponent<MeshRenderer>().material);
    }

    [Fact]
    public void A_crushed_car_comes_back_after_3_seconds_where_it_belongs()
    {
        // 181 is the lowest mass the table above lets eat a mass-3 item.
        Begin(181);
        // CarUnqNo 1 marks the item as a car, and CarNo picks the CarPosition entry it is put back
        // at.
        GameObject car = Play.Item(Play.Ball, 3, 2.5f, 1);
        car.GetComponent<objectScript>().CarNo = 2;
        Host.Frame();
        Assert.False(car.activeSelf);
        Assert.True(Play.Ball.carParti.transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("carDest"));
        // The first car is eaten at about 0 s and the second at about 1 s. At about 3 s only the
        // first is back; after 1.1 s more, just over 3 s after its crush, the second returns. So
        // each car keeps its own timer.
        Host.Run(1);
        GameObject second = Play.Item(Play.Ball, 3, 2.5f, 2);
        second.GetComponent<objectScript>().CarNo = 3;
        Host.Run(2);
        Assert.True(car.activeSelf);
        Assert.Equal(tmpSet.inst.CarPosition[2], car.transform.position);
        Assert.False(second.activeSelf);
        Host.Run(1.1f);
        Assert.True(second.activeSelf);
        Assert.Equal(tmpSet.inst.CarPosition[3], second.transform.position);
    }

    [Fact]
    public void Hydrants_and_creatures_count_toward_their_goals_and_creatures_add_2()
    {
        Begin(0);
        // CarUnqNo 27 is the hydrant, with mass 1 and metal 0, so even a player at mass 0 eats it.
        // It counts in Hydra20 and plays child 15 of wallParti.
        Play.Item(Play.Ball, 1, 0, 27);
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("Hydra20"));
        Assert.True(Play.Ball.wallParti.transform.GetChild(15).GetComponent<ParticleSystem>().isPlaying);
        GameObject cow = Play.Item(Play.Ball, 1, 0, 28);
        // Being under the "Cows" object is what makes item 28 a creature here.
        cow.transform.SetParent(Play.Find("Cows").transform);
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("cowDest"));
        // Hydrant 1 plus cow 1 plus the creature's extra 2 gives 4. The sum is checked because the
        // bonus may land in either field.
        Assert.Equal(4, Play.Ball.tmpMass + Play.Ball.myMass);
    }

    [Fact]
    public void A_wall_plays_its_effect_and_a_ramp_gives_a_second_of_speed()
    {
        Begin(0);
        GameObject wall = Play.Item(Play.Ball, 201, 0);
        // A non-trigger collider makes a solid contact, which is treated as a wall.
        wall.GetComponent<Collider>().isTrigger = false;
        // Play.Output captures Console output, and the vibration shows up as a printed line.
        Assert.Contains("vibrate 50 ms", Play.Output(() => Host.Frame()));
        Assert.True(Play.Ball.Bound_wall.transform.GetChild(1).GetComponent<ParticleSystem>().isPlaying);
        GameObject ramp = Play.Find("Ramp");
        // The ball is put on the ramp for one frame and then moved away, so the ramp is both
        // entered and left.
        Play.Ball.transform.position = ramp.transform.position;
        Host.Frame();
        Play.Ball.transform.position = new Vector3(0, 0, 0);
        Host.Frame();
        // The boost gives speed 40, and the ramp's parent is hidden; one second later the speed is
        // back to 20.
        Assert.Equal(40, Play.Ball.speed);
        Assert.False(ramp.transform.parent.gameObject.activeSelf);
        Host.Run(1);
        Assert.Equal(20, Play.Ball.speed);
    }

    /// <summary>
    /// A rival needs mass above 60 for the mass-2, metal-1.6 tire, where the player needs above 80.
    /// </summary>
    [Theory]
    [InlineData(60, false)]
    [InlineData(61, true)]
    public void A_rival_eats_a_tire_only_above_mass_60(int rivalMass, bool eaten)
    {
        Begin(0);
        Play.Rival(0).AiMass = rivalMass;
        GameObject tire = Play.Item(Play.Rival(0), 2, 1.6f);
        Host.Frame();
        Assert.Equal(!eaten, tire.activeSelf);
    }
}

public class RivalRuleTests
{
    /// <summary>The round started, the player and a rival at these masses, touching for a frame.</summary>
    static AiBehave Meet(int playerMass, int rivalMass)
    {
        EatingRuleTests.Begin(playerMass);
        AiBehave rival = Play.Rival(0);
        rival.AiMass = rivalMass;
        // Placing the rival on the ball makes them touch on the next frame.
        rival.transform.position = Play.Ball.transform.position;
        Host.Frame();
        return rival;
    }

    /// <summary>
    /// Rows show the payouts: rival 100 against player 200 pays 15, 79 against 81 pays 10, and 850
    /// against 900 pays 40. An even 100 against 100 pays nothing.
    /// </summary>
    [Theory]
    [InlineData(100, 200, 15)]
    [InlineData(79, 81, 10)]
    [InlineData(850, 900, 40)]
    [InlineData(100, 100, 0)]
    public void Taking_a_rival_pays_the_first_band_that_fits(int rivalMass, int playerMass, int points)
    {
        AiBehave rival = Meet(playerMass, rivalMass);
        Assert.Equal(points, Play.Ball.tmpMass);
        // A rival that earns no points is not taken, so it stays active.
        Assert.Equal(points == 0, rival.gameObject.activeSelf);
    }

    /// <summary>
    /// A heavier rival is not enough: 170 against 150 knocks out, 230 against 170 does not, and 950
    /// against 900 does. A knocked-out ball carries the tag "Dummy".
    /// </summary>
    [Theory]
    [InlineData(150, 170, true)]
    [InlineData(170, 230, false)]
    [InlineData(900, 950, true)]
    public void A_rival_knocks_the_player_out_only_in_a_band_that_fits(int playerMass, int rivalMass, bool knockedOut)
    {
        Meet(playerMass, rivalMass);
        Assert.Equal(knockedOut, Play.Ball.CompareTag("Dummy"));
    }

    [Fact]
    public void A_normal_rival_heads_for_an_eatable_item_within_reach_and_waits_while_none_is()
    {
        EatingRuleTests.Begin(0);
        AiBehave rival = Play.Rival(0);
        Assert.True(rival.TargetT.CompareTag("SmI"));
        Assert.True(rival.TargetT.GetComponent<objectScript>().BallMass < 4);
        Assert.True(Vector3.Distance(rival.transform.position, rival.TargetT.position) < rival.radiusA + 1);
        Assert.Equal(rival.TargetT.position, rival.GetComponent<NavMeshAgent>().destination);
        // With the rival far away and its target hidden, nothing is in reach, so one frame stops
        // the agent.
        rival.transform.position = new Vector3(1000, 0, 1000);
        rival.TargetT.gameObject.SetActive(false);
        Host.Frame();
        Assert.True(rival.GetComponent<NavMeshAgent>().isStopped);
        GameObject item = Play.Item(rival, 1, 0);
        // The new item is 20 units away, which the test expects to be within reach, so the rival
        // switches to it and moves again.
        item.transform.position += new Vector3(20, 0, 0);
        Host.Frame();
        Assert.Same(item.transform, rival.TargetT);
        Assert.False(rival.GetComponent<NavMeshAgent>().isStopped);
    }

    [Fact]
    public void A_search_rival_chases_a_player_it_can_knock_out()
    {
        EatingRuleTests.Begin(0);
        AiBehave search = Play.Rival(1);
        // Mass 100 against a player at 0 lets this rival knock the player out, so it takes the
        // ball as its target.
        search.AiMass = 100;
        Play.Ball.transform.position = search.transform.position + new Vector3(10, 0, 0);
        Host.Run(1.5f);
        Assert.Same(Play.Ball.transform, search.TargetT);
    }

    [Fact]
    public void A_petrol_rival_patrols_the_route_its_number_picks()
    {
        EatingRuleTests.Begin(0);
        AiBehave petrol = Play.Rival(2);
        // Rival 2's number picks BallAi.inst.path3 as its route.
        Assert.Same(BallAi.inst.path3, petrol.points);
        Vector3 start = petrol.transform.position;
        Host.Run(2);
        Assert.NotEqual(start, petrol.transform.position);
        // After two seconds it has moved, and its destination is one of the route's points.
        Assert.Contains(petrol.GetComponent<NavMeshAgent>().destination, petrol.points.Select(p => p.position));
    }

    [Theory]
    [InlineData(1, 30, 0)]
    [InlineData(4, 30, 2)]
    [InlineData(6, 20, 2)]
    public void A_rank_up_speeds_rivals_up_to_rank_5_and_adds_a_bonus_from_rank_4(int rank, int speed, int bonus)
    {
        // LoadWithXp keeps other saved progress, so the wipe comes first.
        PlayerPrefs.DeleteAll();
        // Old and new XP are both 100 + 50 × (rank − 1), for example 250 at rank 4. With these
        // values, loading raises the rank by one within half a second.
        Play.LoadWithXp(rank, 100 + 50 * (rank - 1), 100 + 50 * (rank - 1));
        Host.Run(0.5f);
        Assert.Equal(rank + 1, PlayerPrefs.GetInt("MyCurretXP_LVL"));
        Assert.Equal(speed, tmpSet.inst.Ai[0].GetComponent<NavMeshAgent>().speed);
        Assert.Equal(bonus, PlayerPrefs.GetInt("BonusAi"));
    }
}

public class MenuRuleTests
{
    [Fact]
    public void Ads_wait_for_3_games_then_show_once_and_from_6_games_every_game()
    {
        Play.NewGame();
        // Counts an ad as shown when Show_AD prints anything.
        int Shown(int games)
        {
            PlayerPrefs.SetInt("TotalNoOfGM", games);
            return Play.Output(tmpSet.inst.Show_AD).Length > 0 ? 1 : 0;
        }
        // Of games 2 to 7, the ad shows only at 3, 6 and 7.
        Assert.Equal(new[] { 0, 1, 0, 0, 1, 1 }, new[] { 2, 3, 4, 5, 6, 7 }.Select(Shown));
    }

    /// <summary>
    /// Skin 8 uses bubble 0, unmirrored, with red 255. Skin 13 uses bubble 1 with red 23. Skin 21
    /// uses bubble 0 mirrored (scale x −1) with red 23.
    /// </summary>
    [Theory]
    [InlineData(8, 0, 1, 255)]
    [InlineData(13, 1, 1, 23)]
    [InlineData(21, 0, -1, 23)]
    public void The_challenge_bubble_sits_on_its_skin_by_column_in_the_colour_of_its_range(int skin, int bubble, float scaleX, int red)
    {
        Play.NewGame();
        tmpSet set = tmpSet.inst;
        set.OnClick_Ball(skin);
        GameObject shown = set.BgMSG_Challenge[bubble];
        Assert.True(shown.activeSelf);
        // Only one of the two bubbles is active; 1 − bubble names the other.
        Assert.False(set.BgMSG_Challenge[1 - bubble].activeSelf);
        Assert.Same(set.All_Ball_Select_Raw[skin].transform, shown.transform.parent);
        Assert.Equal(scaleX, shown.transform.localScale.x);
        Assert.Equal(set.PivolList[bubble], ((RectTransform)shown.transform).pivot);
        // The text colour's red channel is compared with red/255 to three decimal places.
        Assert.Equal(red / 255f, shown.transform.GetChild(1).GetComponent<Text>().color.r, 3);
    }

    [Theory]
    [InlineData("TotalNoOfGM", 20, 7, true)]
    [InlineData("TotalNoOfGM", 21, 7, false)]
    [InlineData("DestPly", 60, 11, true)]
    public void Goals_unlock_at_exact_counts_or_from_thresholds(string goal, int count, int skin, bool unlocked)
    {
        Play.NewGame();
        PlayerPrefs.SetInt(goal, count);
        // Selecting any skin runs the goal check.
        tmpSet.inst.OnClick_Ball(0);
        // An unlock writes both the Skin and SkinA keys.
        Assert.Equal(unlocked ? 1 : 0, PlayerPrefs.GetInt("Skin" + skin));
        Assert.Equal(unlocked ? 1 : 0, PlayerPrefs.GetInt("SkinA" + skin));
    }

    [Theory]
    [InlineData(2, 1)]
    [InlineData(0, 0)]
    public void A_day_counts_when_the_stored_day_is_another_day(int daysAgo, int days)
    {
        PlayerPrefs.DeleteAll();
        // A stored day two days back counts one day, and today's date counts none.
        PlayerPrefs.SetInt("DayOfYear", System.DateTime.Now.DayOfYear - daysAgo);
        Play.Load();
        Assert.Equal(days, PlayerPrefs.GetInt("countofdays"));
    }
}

public class EffectRuleTests
{
    [Fact]
    public void The_quality_chooser_stops_after_a_manual_change()
    {
        Play.NewGame();
        // The quality level is set by hand right after a new game; six seconds later it is still
        // 2, so the chooser left it alone.
        QualitySettings.SetQualityLevel(2);
        Host.Run(6, 0.1f);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
    }
}
