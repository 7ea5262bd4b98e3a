// The start, doing the engine's part: builds the scene that the scripts imply, with blank prefabs,
// then runs a frame of 0.1 s for each line read and prints what the screen would show.
using System.Linq;
using RAIN.Action;
using RAIN.Core;
using RAIN.Navigation.Targets;
using RAIN.Perception.Sensors;
using UnityEngine;
using UnityEngine.UI;

Scene.Ground();
GameObject player = Scene.Place("player", 0, 0);
player.AddComponent<Player>();
Scoring scoring = Scene.Score(player);
Scene.Spot(6, -6);
Scene.Spot(-6, 6);
GameObject[] gold = { Scene.Place("gold", -4, -5), Scene.Place("gold", 7, 7) };
GameObject chaserBody = Scene.Place("chaser", 6, 6);
Renderer chaserRenderer = chaserBody.AddComponent<MeshRenderer>();
chaserBody.AddComponent<Enemy>();
AI chaser = Scene.Character(chaserBody, new Chase());
AI hider = Scene.Character(Scene.Place("hider", 4, -4), new ChooseHidingSpot());
hider.WorkingMemory.SetItem("isHiding", true);
AI collector = Scene.Character(Scene.Place("collector", -5, -5), new ChooseRandomSpot(), new PickUpGold());
AI patroller = Scene.Character(Scene.Place("patroller", 0, -7), new ChooseRandomSpot(), new StopPatrolling());
AI[] characters = { chaser, hider, collector, patroller };
GameObject heart = Scene.Prefab("heart");
Villager[] villagers = { Scene.Villager(-2, 6, heart), Scene.Villager(2, 6, heart) };
WaveGrid grid = Scene.Grid(player.transform);

// The scene's first frame, as it loads.
Engine.Frame(0);
Print();
for (string line; (line = System.Console.ReadLine()) != null;)
{
    string[] words = line.Split();
    foreach (string word in words)
    {
        // The game's hit and miss events, and the inspector's box for a wave.
        if (word == "score") scoring.Score();
        if (word == "miss") scoring.Miss();
        if (word == "wave") grid.Toggle = true;
    }
    // What the behaviour trees and sensors would put in memory.
    chaser.WorkingMemory.SetItem("isAttacking", Vector3.Distance(chaserBody.transform.position, player.transform.position) < 2);
    Vector3 mount = collector.Senses.Sensors[0].MountPoint.position;
    GameObject seen = gold.FirstOrDefault(g => Engine.Objects.Contains(g) && Vector3.Distance(g.transform.position, mount) < 2);
    if (seen != null)
    {
        collector.WorkingMemory.SetItem("gold", seen);
    }
    Engine.Frame(0.1f, words);
    Print();
}

void Print()
{
    System.Console.WriteLine($"t={Time.time:F1} player{player.transform.position} "
        + string.Join(" ", characters.Select(c => c.Body.name + c.Body.transform.position))
        + $" chaser:{(chaserRenderer.material.color == Color.green ? "green" : "white")}"
        + $" hiding:{hider.WorkingMemory.GetItem<bool>("isHiding")} gold:{gold.Count(Engine.Objects.Contains)}"
        + $" patrolled:{patroller.WorkingMemory.GetItem<bool>("donePatrolling")} {scoring.GetComponent<Text>().text}"
        + $" party:{string.Join(",", villagers.Select(v => v.GetComponent<Animator>().GetBool("Party")))}"
        + $" copies:{string.Join(",", Engine.Objects.Where(o => o.name.EndsWith("(Clone)")).GroupBy(o => o.name).Select(g => g.Count() + g.Key))}"
        + $" waves:{grid.RadialWaves.Count} block:{grid.Blocks[10, 5].position.y:F2}");
}

// Builds the parts of the scene as a scene file would hold them; the tests build theirs with it.
public static class Scene
{
    public static GameObject Place(string name, float x, float z)
    {
        GameObject placed = new GameObject(name);
        placed.transform.position = new Vector3(x, 0.5f, z);
        return placed;
    }

    // A blank object kept out of the scene, for the scripts to copy.
    public static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        Engine.Objects.Remove(prefab);
        return prefab;
    }

    public static void Ground()
    {
        GameObject ground = new GameObject("Ground");
        ground.transform.localScale = new Vector3(20, 1, 20);
        ground.AddComponent<MeshRenderer>();
        ground.AddComponent<Ground>();
    }

    public static void Spot(float x, float z)
    {
        Place("spot", x, z).AddComponent<NavigationTargetRig>();
    }

    // A child of the body with an AIRig, one sensor and the actions its behaviour tree would run.
    public static AI Rig(GameObject body, params RAINAction[] actions)
    {
        GameObject child = new GameObject("AI");
        child.transform.parent = body.transform;
        AIRig rig = child.AddComponent<AIRig>();
        rig.AI.Senses.Sensors.Add(new RAINSensor());
        rig.AI.Actions.AddRange(actions);
        return rig.AI;
    }

    // An AI character, whose SetMounts starts its rig.
    public static AI Character(GameObject body, params RAINAction[] actions)
    {
        body.AddComponent<SetMounts>();
        return Rig(body, actions);
    }

    public static Scoring Score(GameObject player)
    {
        GameObject score = new GameObject("Score");
        score.AddComponent<Text>();
        Scoring scoring = score.AddComponent<Scoring>();
        scoring.Playaa = player;
        scoring.stars = Prefab("stars");
        scoring.cherry = Prefab("cherry");
        scoring.rainbow = Prefab("rainbow");
        scoring.boat = Prefab("boat");
        return scoring;
    }

    public static Villager Villager(float x, float z, GameObject heart)
    {
        GameObject body = Place("villager", x, z);
        body.AddComponent<Animator>();
        Rig(body);
        Villager villager = body.AddComponent<Villager>();
        villager.target = heart;
        return villager;
    }

    public static WaveGrid Grid(Transform disturbance)
    {
        WaveGrid grid = new GameObject("WaveGrid").AddComponent<WaveGrid>();
        grid.Disturbance = disturbance;
        grid.Camera = new GameObject("Camera").AddComponent<Camera>();
        grid.Material = new Material();
        grid.Mesh = new Mesh();
        grid.RadialWave = Prefab("RadialWave");
        grid.RadialWave.AddComponent<RadialWave>();
        return grid;
    }
}
