// Test helpers: a game through the start's scene, frames, test items and captured output.
using System;
using System.IO;
using ControlFreak2;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>Forgets all progress and loads the town.</summary>
    public static void NewGame()
    {
        PlayerPrefs.DeleteAll();
        Load();
    }

    /// <summary>Loads the town with the progress as it is, and runs its first frame.</summary>
    public static void Load()
    {
        CF2Input.SetAxis("Horizontal", 0);
        CF2Input.SetAxis("Vertical", 0);
        Host.RegisterScene(Town.Name, Town.Build);
        Host.LoadScene(Town.Name);
        Host.Frame();
    }

    /// <summary>
    /// Loads the town at this rank, with the XP it had before the last round (oldXp) and now (xp).
    /// </summary>
    public static void LoadWithXp(int rank, int oldXp, int xp)
    {
        PlayerPrefs.SetInt("MyCurretXP_LVL", rank);
        PlayerPrefs.SetInt("MyRank_ICN", rank);
        PlayerPrefs.SetInt("OldXP", oldXp);
        PlayerPrefs.SetInt("MyXPLvL", xp);
        Load();
    }

    /// <summary>Presses Start and waits out the loading and the countdown.</summary>
    public static void StartRound()
    {
        tmpSet.inst.Start_PlayArea_Canvas();
        Host.Run(6);
    }

    public static ballControl Ball => ballControl.insta;

    public static AiBehave Rival(int i) => tmpSet.inst.Ai[i].GetComponent<AiBehave>();

    public static GameObject Find(string name) => Host.objects.Find(o => o.name == name);

    /// <summary>
    /// An eatable object, with a mesh and a blast, where the given ball stands: it is touched on
    /// the next frame.
    /// </summary>
    public static GameObject Item(Component at, int mass, float metal, int carUnqNo = 0, string name = "TestItem")
    {
        var item = new GameObject(name) { tag = "SmI" };
        item.transform.position = at.transform.position;
        Collider sphere = item.AddComponent<Collider>();
        sphere.isTrigger = true;
        objectScript data = item.AddComponent<objectScript>();
        data.BallMass = mass;
        data.metal = metal;
        data.CarUnqNo = carUnqNo;
        item.AddComponent<MeshRenderer>();
        var blast = new GameObject("Blast");
        blast.transform.SetParent(item.transform);
        blast.AddComponent<ParticleSystem>();
        blast.AddComponent<Grenade>();
        return item;
    }

    public static string Output(Action action)
    {
        TextWriter old = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return output.ToString();
    }
}
