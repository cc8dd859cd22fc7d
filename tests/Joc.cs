/*
 * Base for the game tests: each test instance gives PlayerPrefs a temporary file of its own,
 * resets the static time scale and axes, registers SampleScene and loads it. Load caches the
 * gamemanager, Spawner and player found in the scene, and it must be called again after each
 * reload because the old references point at destroyed objects. Run advances the host in fixed
 * 0.02-second frames, and the helpers spawn copies of prefabs, fire bullets, and count or measure
 * objects for the assertions.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads SampleScene as the program does, with a PlayerPrefs file of the test's own.
public abstract class Joc : IDisposable
{
    /// <summary>
    /// GetTempFileName creates an empty file, so each test starts without a saved record.
    /// </summary>
    protected readonly string prefs = Path.GetTempFileName();
    protected gamemanager gm;
    protected Spawner spawner;
    protected GameObject player;

    protected Joc()
    {
        PlayerPrefs.path = prefs;
        // Earlier tests may have left timeScale at 0 or an axis held, and that state is static, so
        // it is reset before the scene loads.
        Time.timeScale = 1;
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        SampleScene.Register();
        Load();
    }

    protected void Load()
    {
        SceneManager.LoadScene("SampleScene");
        gm = GameObject.FindObjectOfType<gamemanager>();
        spawner = GameObject.FindObjectOfType<Spawner>();
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // No spawns and no shots unless the test asks for them
    protected void Quiet()
    {
        spawner.Enemig1Top = 0;
        spawner.Enemig2Top = 0;
        spawner.tempsEnemig3 = 1000;
        // 1000 seconds is far beyond any Run in these tests.
        gm.Jugador.tempsDeRecarrega = 1000;
    }

    protected static void Run(float seconds)
    {
        // Time is rounded to whole frames: 1.1 s gives 55 frames, and anything below about 0.01 s
        // gives none.
        for (int i = (int)Math.Round(seconds / 0.02f); i > 0; i--) Host.Frame(0.02f);
    }

    /// <summary>
    /// The whole GameObject of the prefab is copied, and the T component of the copy is returned,
    /// so the prefab's current field values are the starting values.
    /// </summary>
    protected static T Spawn<T>(Component prefab, float x, float y) where T : Component =>
        GameObject.Instantiate(prefab.gameObject, new Vector3(x, y, 0), Quaternion.identity).GetComponent<T>();

    protected GameObject Shoot(float x, float y)
    {
        GameObject bala = GameObject.Instantiate(gm.Jugador.balaPrefab, new Vector3(x, y, 0), Quaternion.identity);
        // Bullets fired this way move right at 10 units per second, whatever the player's
        // velocitatBala is.
        bala.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
        return bala;
    }

    protected static int Count<T>() where T : Component => GameObject.FindObjectsOfType<T>().Length;
    protected static int Tagged(string tag) => GameObject.FindObjectsOfType<Transform>().Count(t => t.gameObject.tag == tag);
    protected static float Distance(Component a, Vector3 b) => (a.transform.position - b).magnitude;
    /// <summary>
    /// A component counts as at a spawn point when it is within 0.01 units of one in puntsAparicio.
    /// </summary>
    protected bool AtSpawnPoint(Component c) => spawner.puntsAparicio.Any(p => Distance(c, p.position) < 0.01f);

    public void Dispose() => File.Delete(prefs);
}
