using System;
using Heyzap;
using UnityEngine;
using Xunit;

// The scripts keep static instances, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with nothing saved, the game's scenes listed, time running and ads filled.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Scenes.Register();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        HeyzapAds.fill = true;
    }

    /// <summary>Loads a scene and plays its first frame.</summary>
    protected static void Open(string scene)
    {
        Host.Open(scene);
        Host.Frame(Scenes.Step);
    }

    protected static void Open(Action build)
    {
        Host.scenes.RemoveAll(s => s.name == "test");
        Host.scenes.Add(("test", build));
        Open("test");
    }

    protected static ZombieBihaviour Zombie(float x, float z = 0)
    {
        var zombie = GameObject.Instantiate(Storage.instance.prefZombie[0], new Vector3(x, 0, z), Quaternion.identity);
        return zombie.GetComponent<ZombieBihaviour>();
    }

    protected static void Hit(Component target, string message, object with) => target.gameObject.SendMessage(message, with);
}
