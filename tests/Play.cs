/*
 * Each test starts the game as the example does, on a progress file of its own, and drives it
 * with the example's commands and contacts.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    protected GameScene scene;

    protected Play() => scene = GameScene.Load(prefs, 7);

    protected UIManager ui => scene.ui;
    protected GameManager game => GameManager.ins;
    protected PlayerController controller => scene.player.GetComponent<PlayerController>();

    /// <summary>Saves the progress and starts the game again, as a new run of the example.</summary>
    protected void Restart()
    {
        scene.Save();
        scene = GameScene.Load(prefs, 7);
    }

    protected void Run(params string[] commands)
    {
        foreach (var command in commands) Assert.Equal("", scene.Run(command));
    }

    protected static GameObject[] Active(string tag) => GameObject.FindGameObjectsWithTag(tag);

    /// <summary>Takes an object from the pool and shows it, as the game's spawners do.</summary>
    protected static GameObject Spawn(PoolID id, float x = 0, float y = 0)
    {
        var obj = ObjectPool.ins.GetObject(id);
        obj.SetActive(true);
        obj.transform.position = new Vector3(x, y, 0);
        return obj;
    }

    /// <summary>Fires one bullet into target.</summary>
    protected static void Hit(GameObject target) => Engine.Touch(Spawn(PoolID.spawnBullet), target);

    protected static void Kill(GameObject target)
    {
        Engine.Frame(GameScene.Step);
        for (int i = 0; i < 100 && target.activeSelf; i++) Hit(target);
        Engine.Frame(GameScene.Step);
    }

    public void Dispose() => File.Delete(prefs);
}
