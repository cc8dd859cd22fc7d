/*
 * Chases the player with three health points, turns on its Magic child object every frame, and
 * takes damage from bullets and the axe while overlapping them. Its mort removes it from the
 * spawner, adds 40 points, adds a kill to Enemigs3Morts (the same counter Enemig3 uses), and
 * spawns an orb and a timed explosion. Touching Bordes moves it to a random spawner point.
 */
using UnityEngine;

public class Enemig4 : MonoBehaviour
{
    public gamemanager gamemanager;
    public float velocitatEnemic;
    public float cadaver;
    public GameObject Jugador;
    public GameObject Exp;
    public Spawner spawner;
    public GameObject explosio;
    public GameObject Magic;
    public float vidaActual;
    public float vidaMaxima;
    public GameObject barraVidaPrefab;
    private bool velocidadIncrementada = false;
    private GameObject barraVida;
    public float vida = 3;
    void Start()
    {
        // vidaActual starts at vidaMaxima, but damage and death here use the separate vida field.
        vidaActual = vidaMaxima;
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

        // This is set every frame, so anything else that turns Magic off is undone on the next
        // frame.
        Magic.SetActive(true);

        // This speed boost depends on Enemigs3Morts, which Enemig3 kills and this enemy's own
        // deaths both raise; it applies once per enemy.
        if (gamemanager.Enemigs3Morts >= 30 && !velocidadIncrementada)
        {
            velocitatEnemic += 0.4f;
            velocidadIncrementada = true;
        }

        // Like the other enemies, the !mag check prevents a second mort in a frame where magic
        // already triggered one.
        if (vida <= 0 && !gamemanager.mag)
        {
            mort();
        }
    }

    public void mort()
    {
        if (spawner != null)
        {
            spawner.EliminarEnemig4(gameObject);
        }
        // The highest score of the enemies; with Enemig3 it is the only one adding to
        // Enemigs3Morts.
        gamemanager.AumentarPuntuacion(40);
        gamemanager.Enemigs3Morts++;
        Instantiate(Exp, new Vector3(transform.position.x, transform.position.y, 40), transform.rotation);
        GameObject explosioo = Instantiate(explosio, new Vector3(transform.position.x, transform.position.y, 50), transform.rotation);
        Destroy(explosioo, cadaver);
        Destroy(gameObject);
    }


    private void OnTriggerStay2D(Collider2D collision)
    {
        
        if (collision.gameObject.tag == "Bala")    //Destrucció de les balas
        {
            gamemanager.BalaVida();
            if (gamemanager.balaMorir == true)
            {
                Destroy(collision.gameObject);
                gamemanager.balaMorir = false;
            } 
            // Damage applies on every physics step while the bullet overlaps, until balaMorir
            // removes it.
            vida -= gamemanager.DañoBala;
        }
        if (collision.gameObject.tag == "azada")
        {
            vida -= gamemanager.DañoHacha;
            gamemanager.AzadaVida();
        }
        if (collision.gameObject.tag == "Bordes")
        {
            // The int upper bound is exclusive, so the index always falls inside the array.
            int indiceAleatorio = UnityEngine.Random.Range(0, spawner.puntsAparicio.Length); // Obtener un punto de aparición aleatori
            Transform puntAparicioSeleccionat = spawner.puntsAparicio[indiceAleatorio];
            transform.position = puntAparicioSeleccionat.position;
        }
    }

}
