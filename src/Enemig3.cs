/*
 * Chases the player with three health points, taking damage from bullets and the axe while
 * overlapping them and moving to a random spawner point when it touches Bordes. Its mort adds 20
 * points and a kill to Enemigs3Morts, then spawns an experience orb and a timed explosion. Unlike
 * the other enemies, mort makes no spawner call.
 */
using UnityEngine;

public class Enemig3 : MonoBehaviour
{
    public gamemanager gamemanager;
    public float velocitatEnemic;
    public float cadaver;
    public GameObject Jugador;
    public GameObject Exp;
    public Spawner spawner;
    public GameObject explosio;
    public Jugador jugador;
    public float fuerzaEmpuje = 100f;
    private bool velocidadIncrementada = false;
    /// <summary>
    /// With the default DañoBala of 1, three bullet hits kill it; with DañoHacha at 1.5, two axe
    /// hits do.
    /// </summary>
    public float vida = 3;
    void Start()
    {
        spawner = Object.FindObjectOfType<Spawner>();
        Jugador = GameObject.FindGameObjectWithTag("Player");
        gamemanager = FindObjectOfType<gamemanager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Jugador != null)
        {
            transform.position = Vector2.MoveTowards(transform.position, Jugador.transform.position, velocitatEnemic * Time.deltaTime);
        }
        if (gamemanager.mag == true)
        {
            mort();
        }

        // Runs once per enemy: after 30 kills of this type, each enemy alive or spawned later adds
        // 0.2 to its own speed.
        if (gamemanager.Enemigs3Morts >= 30 && !velocidadIncrementada)
        {
            velocitatEnemic += 0.2f;
            velocidadIncrementada = true;
        }

        // The !mag guard avoids a second mort in the frame where magic has already killed it.
        if (vida <= 0 && !gamemanager.mag)
        {
            mort();
        }
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the rest of this method still runs.
    /// </summary>
    public void mort()
    {
        gamemanager.AumentarPuntuacion(20);
        gamemanager.Enemigs3Morts++;
        Instantiate(Exp, new Vector3(transform.position.x, transform.position.y, 40), transform.rotation);
        GameObject explosioo = Instantiate(explosio, new Vector3(transform.position.x, transform.position.y, 50), transform.rotation);
        Destroy(explosioo, cadaver);
        Destroy(gameObject);
    }


    private void OnTriggerStay2D(Collider2D collision)
    {



        if (collision.gameObject.tag == "Bala")
        {
            // The shared bullet-lives counter decides whether this bullet is used up; damage
            // applies either way.
            gamemanager.BalaVida();
            if (gamemanager.balaMorir == true)
            {
                Destroy(collision.gameObject);
                gamemanager.balaMorir = false;
            }  //Destrucció de les balas
            vida -= gamemanager.DañoBala;
        }
        if (collision.gameObject.tag == "azada")
        {
            vida -= gamemanager.DañoHacha;  //Destrucció de l'atxa
            gamemanager.AzadaVida();
        }
        if (collision.gameObject.tag == "Bordes")
        {
            // Picks one of the spawner's points at random; the int upper bound is exclusive.
            int indiceAleatorio = UnityEngine.Random.Range(0, spawner.puntsAparicio.Length); // Obtener un punto de aparición aleatorio
            Transform puntAparicioSeleccionat = spawner.puntsAparicio[indiceAleatorio];
            transform.position = puntAparicioSeleccionat.position;
        }
    }

}
