using System.Linq;
using RAIN.Action;
using RAIN.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's scene is shared by all the tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/jobs.md with the rules it rests on, each on a scene of its own.
public class Jobs
{
    /// <summary>
    /// xUnit makes a new Jobs for every test, so each starts on an empty scene. Time.time is not
    /// reset and runs on from earlier tests, so the wave test reads it rather than assuming a
    /// value.
    /// </summary>
    public Jobs()
    {
        Engine.Objects.Clear();
    }

    /// <summary>
    /// Instantiate names each copy after its original plus "(Clone)", and Scene.Prefab keeps
    /// originals out of Engine.Objects, so only copies are counted.
    /// </summary>
    static int Count(string prefab) => Engine.Objects.Count(o => o.name == prefab + "(Clone)");

    [Fact]
    public void ArrowKeysMoveThePlayerAndOppositeKeysCancel()
    {
        Player player = Scene.Place("player", 0, 0).AddComponent<Player>();
        player.MoveSpeed = 2;
        // At MoveSpeed 2 a 0.5 s frame covers 1 unit: up takes z to 1 while left and right cancel.
        // Then down and right give z 0 and x 1.
        Engine.Frame(0.5f, "up", "left", "right");
        Assert.Equal(new Vector3(0, 0.5f, 1), player.transform.position);
        Engine.Frame(0.5f, "down", "right");
        Assert.Equal(new Vector3(1, 0.5f, 0), player.transform.position);
    }

    [Fact]
    public void GroundGivesRandomPositionsWithinNineTenthsOfItsBounds()
    {
        Scene.Ground();
        Engine.Frame(0.1f);
        Vector3[] points = Enumerable.Range(0, 200).Select(i => Ground.randomLevelPosition()).ToArray();
        Assert.All(points, p => Assert.Equal(0.5f, p.y));
        // The ground is scaled 20 about the origin, so its bounds run from -10 to 10 and nine
        // tenths is 9. Among 200 samples, the extremes are expected past 8.
        Assert.InRange(points.Max(p => p.x), 8, 9);
        Assert.InRange(points.Min(p => p.z), -9, -8);
    }

    [Fact]
    public void ChaserWalksTowardThePlayerAndFailsWithoutOne()
    {
        AI chaser = Scene.Character(Scene.Place("chaser", 6, 0), new Chase());
        // This second Chase is started while no player is in the scene. The rig's own Chase first
        // starts in the frame below, after the player is placed.
        Chase chase = new Chase();
        chase.Start(chaser);
        Scene.Place("player", 0, 0);
        Engine.Frame(0.5f);
        Engine.Frame(0.5f);
        // The Motor walks 2 units a second, so each 0.5 s frame takes the chaser 1 unit toward x =
        // 0: from 6 to 4.
        Assert.Equal(4, chaser.Body.transform.position.x, 4);
        Assert.Equal(ActionResult.FAILURE, chase.Execute(chaser));
    }

    [Fact]
    public void HiderWalksToTheNearerSpotAndStopsHiding()
    {
        Scene.Spot(-6, 0);
        Scene.Spot(3, 0);
        AI hider = Scene.Character(Scene.Place("hider", 0, 0), new ChooseHidingSpot());
        hider.WorkingMemory.SetItem("isHiding", true);
        Engine.Frame(1);
        Engine.Frame(1);
        // The spot at 3 is nearer than the one at -6. At the Motor's 2 units a second, the hider
        // covers the 3 units within two 1 s frames, yet isHiding holds until the third.
        Assert.True(hider.WorkingMemory.GetItem<bool>("isHiding"));
        Engine.Frame(1);
        Assert.Equal(new Vector3(3, 0.5f, 0), hider.Body.transform.position);
        Assert.False(hider.WorkingMemory.GetItem<bool>("isHiding"));
    }

    [Fact]
    public void RoamerWalksToARandomSpotPicksAnotherOnArrivalAndStopsForGold()
    {
        Scene.Ground();
        AI roamer = Scene.Character(Scene.Place("roamer", 50, 50), new ChooseRandomSpot());
        Engine.Frame(0.1f);
        Vector3 target = roamer.WorkingMemory.GetItem<Vector3>("moveTarget");
        // The roamer starts far outside the ground's ±10 bounds, but a 100 s frame lets the Motor
        // cover up to 200 units, reaching any target inside them.
        Engine.Frame(100);
        Assert.Equal(0, Vector3.Distance(target, roamer.Body.transform.position), 4);
        Engine.Frame(0.1f);
        // These frames leave room for the finished action to stop and for the rig to start it
        // again, picking a new moveTarget.
        Engine.Frame(0.1f);
        Assert.NotEqual(target, roamer.WorkingMemory.GetItem<Vector3>("moveTarget"));
        roamer.WorkingMemory.SetItem("gold", Scene.Place("gold", 50, 50));
        Assert.Equal(ActionResult.FAILURE, new ChooseRandomSpot().Execute(roamer));
    }

    [Fact]
    public void PickUpGoldClearsMemoryAndDestroysTheGold()
    {
        GameObject gold = Scene.Place("gold", 1, 0);
        AI collector = Scene.Character(Scene.Place("collector", 0, 0), new PickUpGold());
        collector.WorkingMemory.SetItem("gold", gold);
        // Destroy with no delay marks the gold for the current time, and Frame drops such objects
        // at its end, so one frame suffices.
        Engine.Frame(0.1f);
        Assert.Null(collector.WorkingMemory.GetItem<GameObject>("gold"));
        Assert.DoesNotContain(gold, Engine.Objects);
    }

    // SetMounts and StopPatrolling: the rig runs only once SetMounts has started it.
    [Fact]
    public void SetMountsStartsTheRigOnItsBodyAndPatrollingStops()
    {
        GameObject body = Scene.Place("patroller", 0, 0);
        AI patroller = Scene.Character(body, new StopPatrolling());
        Engine.Frame(0.1f);
        // Rig leaves Body and the sensor's MountPoint null, so these show SetMounts filling them
        // in.
        Assert.Same(body, patroller.Body);
        Assert.Same(body.transform, patroller.Senses.Sensors[0].MountPoint);
        Assert.True(patroller.WorkingMemory.GetItem<bool>("donePatrolling"));
    }

    [Fact]
    public void EnemyBlinksWhileAttackingAndTurnsWhiteAfter()
    {
        GameObject body = Scene.Place("chaser", 0, 0);
        Renderer renderer = body.AddComponent<MeshRenderer>();
        body.AddComponent<Enemy>();
        AI chaser = Scene.Character(body);
        chaser.WorkingMemory.SetItem("isAttacking", true);
        Engine.Frame(0.1f);
        // A new Material's color is all zero, so this white comes from Enemy; the second attacking
        // frame turns it green.
        Assert.Equal(Color.white, renderer.material.color);
        Engine.Frame(0.1f);
        Assert.Equal(Color.green, renderer.material.color);
        chaser.WorkingMemory.SetItem("isAttacking", false);
        Engine.Frame(0.1f);
        Assert.Equal(Color.white, renderer.material.color);
    }

    [Fact]
    public void EveryThirdHitSpawnsEffectsByRadAndRaisesRadUpToFive()
    {
        GameObject player = Scene.Place("player", 0, 0);
        Scoring scoring = Scene.Score(player);
        Engine.Frame(0.1f);
        string Hits(int count)
        {
            for (int i = 0; i < count; i++) scoring.Score();
            return $"{Count("stars")}{Count("cherry")}{Count("rainbow")} Rad {scoring.Rad}";
        }
        Assert.Equal("000 Rad 1", Hits(2));
        Assert.Equal("100 Rad 2", Hits(1));
        Assert.Equal("110 Rad 3", Hits(3));
        Assert.Equal(Quaternion.Euler(-90, 0, 0), GameObject.Find("cherry(Clone)").transform.rotation);
        Assert.Equal("111 Rad 4", Hits(3));
        // Traced: the third hit adds a star at Rad 1, the sixth a cherry at Rad 2 and the ninth a
        // rainbow at Rad 3. The twelfth and fifteenth each add one of each, and Rad stops at 5.
        Assert.Equal("222 Rad 5", Hits(3));
        Assert.Equal("333 Rad 5", Hits(3));
        Hits(90);
        Assert.Equal(10, Vector3.Distance(player.transform.position, GameObject.Find("boat(Clone)").transform.position), 4);
    }

    // Score display and Miss.
    [Fact]
    public void MissResetsComboAndLowersRadToNoLessThanOneInTheText()
    {
        Scoring scoring = Scene.Score(Scene.Place("player", 0, 0));
        Engine.Frame(0.1f);
        for (int i = 0; i < 8; i++) scoring.Score();
        scoring.Miss();
        Engine.Frame(0.1f);
        Assert.Equal("Rad: 2  Combo: 0", scoring.GetComponent<Text>().text);
        scoring.Score();
        // This is still the cherry from the sixth hit. With the combo cleared, this ninth hit is
        // no third in a row, so nothing spawns.
        Assert.Equal(1, Count("cherry"));
        scoring.Miss();
        scoring.Miss();
        Engine.Frame(0.1f);
        Assert.Equal("Rad: 1  Combo: 0", scoring.GetComponent<Text>().text);
    }

    [Fact]
    public void VillagersPartyWithOneHeartWhileRadIsAboveTwo()
    {
        Scoring scoring = Scene.Score(Scene.Place("player", 0, 0));
        Villager villager = Scene.Villager(0, 5, Scene.Prefab("heart"));
        Animator animator = villager.GetComponent<Animator>();
        Engine.Frame(0.5f);
        WorkingMemory memory = villager.m_ThisAIRig.AI.WorkingMemory;
        Assert.False(animator.GetBool("Party"));
        for (int i = 0; i < 6; i++) scoring.Score();
        Engine.Frame(0.5f);
        Engine.Frame(0.5f);
        Assert.True(animator.GetBool("Party") && memory.GetItem<bool>("isPartying"));
        Assert.Equal(1, Count("heart"));
        Assert.Equal(Quaternion.Euler(-90, 0, 0), GameObject.Find("heart(Clone)").transform.rotation);
        scoring.Miss();
        Engine.Frame(0.5f);
        Assert.False(animator.GetBool("Party") || memory.GetItem<bool>("isPartying"));
        Engine.Frame(0.5f);
        // The heart outlives two 0.5 s frames after the miss and is gone after a third.
        Assert.Equal(1, Count("heart"));
        Engine.Frame(0.5f);
        Assert.Equal(0, Count("heart"));
    }

    [Fact]
    public void WaveGridFollowsTheDisturbanceAndSetsSineHeights()
    {
        GameObject player = Scene.Place("player", 0, 0);
        WaveGrid grid = Scene.Grid(player.transform);
        grid.Width = 3;
        Engine.Frame(0.1f);
        player.transform.position = new Vector3(4.5f, 0.5f, 2);
        Engine.Frame(0.1f);
        Assert.Equal(9, grid.Blocks.Length);
        Assert.Equal(new Vector3(4.5f, 0.5f, 2), grid.Camera.transform.position);
        // The grid stands at x = -0.5; its blocks stay on whole units.
        Vector3 block = grid.Blocks[2, 1].position;
        Assert.Equal((2, -2), (block.x, block.z));
        // The expected height is rebuilt from the grid's own fields and the current Time.time, so
        // it holds for any settings and any time left by earlier tests.
        float wave = grid.Height * Mathf.Sin(grid.Speed * Time.time + grid.Phase * Mathf.PI * (block.x * Mathf.Cos(grid.Direction) + block.z * Mathf.Sin(grid.Direction)));
        Assert.Equal(wave, block.y, 4);
    }

    [Fact]
    public void RadialWaveRaisesARingThatSpreadsFadesAndIsRemoved()
    {
        GameObject player = Scene.Place("player", 0, 0);
        WaveGrid grid = Scene.Grid(player.transform);
        grid.Height = 0;
        grid.Toggle = true;
        Engine.Frame(0.1f);
        RadialWave wave = grid.RadialWaves.Single();
        // The wave copy is made during the first frame, so its Update first runs in this one.
        Engine.Frame(0.1f);
        Engine.Frame(0.1f);
        // Flat at the centre, under the player; raised two blocks away.
        Assert.Equal(0, grid.Blocks[5, 5].position.y, 4);
        Assert.True(grid.Blocks[7, 5].position.y > 0.5f);
        float radius = wave.Radius, height = wave.Height;
        Engine.Frame(0.1f);
        Assert.True(wave.Radius > radius && wave.Height < height);
        // Radius starts at 1, and Height reaches zero once Radius passes Falloff. The loop stops
        // when the grid has removed the wave, or after 30 frames.
        for (int i = 0; i < 30 && grid.RadialWaves.Count > 0; i++) Engine.Frame(0.1f);
        Assert.True(wave.Radius > wave.Falloff);
        Assert.Equal(0, Count("RadialWave"));
    }
}
