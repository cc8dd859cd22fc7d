// The host's part of SampleScene: the objects, components and field values that the editor's
// scene holds, built from the real classes.
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class SampleScene
{
    /// <summary>
    /// The scene loader runs Build after clearing the old scene, so each load builds fresh objects.
    /// </summary>
    public static void Register() => SceneManager.Register("SampleScene", Build);

    static void Build()
    {
        // Prefabs
        GameObject bala = Prefab("Bala", "Bala", 0.15f, true);
        // Jugador sets this body's velocity on each clone, and the host moves it by that velocity
        // every frame, so the bullet prefab must have a Rigidbody2D.
        bala.AddComponent<Rigidbody2D>();
        GameObject balaEnemiga = Prefab("BalaEnemiga", "BalaEnemiga", 0.15f, true);
        balaEnemiga.AddComponent<Rigidbody2D>();
        // Explosio is made bare, with no collider or tag, unlike the other prefabs.
        GameObject explosio = Host.Prefab("Explosio");
        // The Exp and Healt pickups are solid circles, so touching them sends collision messages
        // rather than trigger messages.
        GameObject exp = Prefab("Exp", "Untagged", 0.2f, false);
        exp.AddComponent<Exp>();
        GameObject healt = Prefab("Healt", "Untagged", 0.3f, false);
        healt.AddComponent<Healt>();

        Enemig1 enemig1 = Prefab("Enemig1", "EnemigP", 0.4f, false).AddComponent<Enemig1>();
        enemig1.velocitatEnemic = 3f;
        enemig1.cadaver = 0.5f;
        enemig1.Exp = exp;
        enemig1.Healt = healt;
        enemig1.explosio = explosio;
        Enemig2 enemig2 = Prefab("Enemig2", "Enemig", 0.45f, false).AddComponent<Enemig2>();
        enemig2.velocitatEnemic = 1.2f;
        enemig2.cadaver = 0.5f;
        enemig2.Exp = exp;
        enemig2.explosio = explosio;
        enemig2.proyectilPrefab = balaEnemiga;
        Enemig3 enemig3 = Prefab("Enemig3", "Enemig", 0.5f, false).AddComponent<Enemig3>();
        enemig3.velocitatEnemic = 1f;
        enemig3.cadaver = 0.5f;
        enemig3.Exp = exp;
        enemig3.explosio = explosio;
        Enemig4 enemig4 = Prefab("Enemig4", "Enemig", 0.6f, false).AddComponent<Enemig4>();
        enemig4.velocitatEnemic = 0.8f;
        enemig4.cadaver = 0.5f;
        enemig4.vidaMaxima = 3;
        enemig4.Exp = exp;
        enemig4.explosio = explosio;

        // The arena: x from -12 to 12, y from -7 to 7
        GameObject player = Place("Player", "Player", 0, 0, 0.5f, false);
        // The player's solid circle, of radius 0.5, starts at the centre of the arena.
        Jugador jugador = player.AddComponent<Jugador>();
        jugador.balaPrefab = bala;
        jugador.velocitatJugador = 2f;
        jugador.tempsDeRecarrega = 0.5f;

        CameraFollow camera = Place("Main Camera", "MainCamera", 0, 0).AddComponent<CameraFollow>();
        camera.transform.position = new Vector3(0, 0, -10);
        camera.target = player.transform;
        camera.offset = new Vector3(0, 0, -10);

        GameObject magic = Place("Magic", "Untagged", 6, 4, 0.3f, false);
        magic.AddComponent<Magic>();
        // The pickup starts hidden, so it gets no messages and cannot be touched until something
        // activates it; Enemig4 holds the reference.
        magic.SetActive(false);
        enemig4.Magic = magic;

        // The axe starts hidden, two units to the right of the player, with a trigger circle
        // tagged azada.
        GameObject azada = Place("Azada", "azada", 2, 0, 0.4f, true);
        Hacada hacada = azada.AddComponent<Hacada>();
        hacada.jugador = player;
        azada.SetActive(false);

        Spawner spawner = Place("Spawner", "Untagged", 0, 0).AddComponent<Spawner>();
        // There are four spawn points at (±8, ±4), well inside the arena; each one is an empty
        // scene object.
        spawner.puntsAparicio = new[] { Point(-8, 4), Point(8, 4), Point(-8, -4), Point(8, -4) };
        spawner.enemig1Prefab = enemig1.gameObject;
        spawner.enemig2Prefab = enemig2.gameObject;
        spawner.enemig3Prefab = enemig3.gameObject;
        spawner.enemig4Prefab = enemig4.gameObject;

        // Each wall is one unit thick and sits just outside the arena: the top wall spans x −12.5
        // to 12.5 and y 7 to 8, and the side walls reach from y −8 to 8, so the corners are
        // closed.
        Border(0, 7.5f, 25, 1);
        Border(0, -7.5f, 25, 1);
        Border(-12.5f, 0, 1, 16);
        Border(12.5f, 0, 1, 16);

        // Build finishes before any frame runs, so every Start that looks up the game manager
        // finds it, even though it is created last.
        gamemanager gm = Place("GameManager", "Untagged", 0, 0).AddComponent<gamemanager>();
        gm.Jugador = jugador;
        gm.spawner = spawner;
        gm.Azada = hacada;
        gm.AzadaObject = azada;
        gm.vidaIMG = Ui<Image>("vidaIMG");
        gm.ExperienciaIMG = Ui<Image>("ExperienciaIMG");
        gm.barraVidaEnemigo4 = Ui<Image>("barraVidaEnemigo4");
        gm.toggle = Ui<Toggle>("toggle");
        gm.resolucionesDropDown = Ui<TMP_Dropdown>("resolucionesDropDown");
        // Four panels start hidden and three start shown; the host's status line lists the shown
        // ones.
        gm.panelGameOver = Panel("panelGameOver", false);
        gm.menuPause = Panel("menuPause", false);
        gm.upgradeMenu = Panel("upgradeMenu", false);
        gm.panelScreen = Panel("panelScreen", false);
        gm.panelKills = Panel("panelKills", true);
        gm.barraVida = Panel("barraVida", true);
        gm.menuPauseSecundario = Panel("menuPauseSecundario", true);
        gm.puntuacioE1 = Label("puntuacioE1");
        gm.puntuacioE2 = Label("puntuacioE2");
        gm.puntuacioE3 = Label("puntuacioE3");
        gm.puntuacioTXT = Label("puntuacioTXT");
        gm.puntuacioRecord = Label("puntuacioRecord");
        gm.puntuacioActualTXT = Label("puntuacioActualTXT");
        // Its level steps change these prefabs
        gm.enemig1 = enemig1;
        gm.enemig2 = enemig2;
        gm.enemig3 = enemig3;
        gm.enemig4 = enemig4;
        gm.vidaActual = gm.vidaMaxima = 1000;
        gm.ExisPeVelocitat = 6f;
    }

    /// <summary>
    /// Prefabs are kept out of the scene, so they get no messages, take part in no overlaps and are
    /// never found; only clones made by Instantiate act.
    /// </summary>
    static GameObject Prefab(string name, string tag, float radius, bool trigger)
    {
        GameObject prefab = Host.Prefab(name);
        prefab.tag = tag;
        Circle(prefab, radius, trigger);
        return prefab;
    }

    /// <summary>
    /// A radius of 0, the default, leaves the object without a collider.
    /// </summary>
    static GameObject Place(string name, string tag, float x, float y, float radius = 0, bool trigger = false)
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        if (radius > 0) Circle(o, radius, trigger);
        return o;
    }

    static void Circle(GameObject o, float radius, bool trigger)
    {
        CircleCollider2D collider = o.AddComponent<CircleCollider2D>();
        collider.radius = radius;
        collider.isTrigger = trigger;
    }

    static Transform Point(float x, float y) => Place("puntAparicio", "Untagged", x, y).transform;

    // A solid box, on which small enemies are destroyed, and a trigger box of the same size
    static void Border(float x, float y, float width, float height)
    {
        GameObject border = Place("Bordes", "Bordes", x, y);
        // Two boxes of the same size sit on one object, the solid one first and then the trigger
        // one, so both kinds of contact message reach Bordes.
        foreach (bool trigger in new[] { false, true })
        {
            BoxCollider2D box = border.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = trigger;
        }
        border.AddComponent<Bordes>();
    }

    /// <summary>
    /// Each UI element is its own scene object with no parent, found by type like any other object.
    /// </summary>
    static T Ui<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Labels start with the text "0", so reading one before the game writes to it gives zero.
    /// </summary>
    static Text Label(string name)
    {
        Text label = Ui<Text>(name);
        label.text = "0";
        return label;
    }

    static GameObject Panel(string name, bool shown)
    {
        GameObject panel = new GameObject(name);
        panel.SetActive(shown);
        return panel;
    }
}
