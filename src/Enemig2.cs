/*
 * Chases the player and fires a projectile at it every tempsEntreDisparo seconds, measured with
 * Time.time. It takes damage from bullets and the axe while overlapping them, and it is moved to a
 * random spawner point when it touches Bordes. On death, mort removes it from the spawner, adds 10
 * points and one kill, and spawns two experience orbs and a timed explosion.
 */
using UnityEngine;

public class Enemig2 : MonoBehaviour
{
    public gamemanager gamemanager;
    public float velocitatEnemic;
    public float cadaver;
    private float Vidas;
    /// <summary>
    /// Seconds between shots; with the default of 4, a shot comes every 4 seconds.
    /// </summary>
    public float tempsEntreDisparo = 4f;
    public float velocidadBala = 5f;
    public GameObject Jugador;
    public GameObject Exp;
    public Spawner spawner;
    public GameObject explosio;
    public float vida = 1;


    public GameObject proyectilPrefab;        
    private Transform jugador;              
    private float tiempoUltimoDisparo;        
    private bool disparIncrementat = false;
    void Start()
    {
        spawner = Object.FindObjectOfType<Spawner>();
        Jugador = GameObject.FindGameObjectWithTag("Player");
        gamemanager = FindObjectOfType<gamemanager>();

        jugador = GameObject.FindGameObjectWithTag("Player").transform;
        // Starting the timer at spawn delays the first shot by one full interval.
        tiempoUltimoDisparo = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        // This runs once per enemy after 20 kills of this type, shortening its interval from 4 to
        // 3.5 seconds with the defaults.
        if (gamemanager.Enemigs2Morts >= 20 && !disparIncrementat)
            {
                tempsEntreDisparo -= 0.5f;
                disparIncrementat = true;
            }




        if (Jugador != null)
        {
            transform.position = Vector2.MoveTowards(transform.position, Jugador.transform.position, velocitatEnemic * Time.deltaTime);
        }
        // Time.time stops advancing when timeScale is 0, so pausing also holds back shooting.
        if (Time.time >= tiempoUltimoDisparo + tempsEntreDisparo)
        {
            Disparar();
            tiempoUltimoDisparo = Time.time;     //Disparo
        }
        if (gamemanager.mag == true)
        {
            mort();
        }
        // The !mag check keeps this from calling mort a second time in the frame where magic
        // already did.
        if (vida <= 0 && !gamemanager.mag)   //Vida, mort i forwards
        {
            mort();
        }

    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        


        if (collision.gameObject.tag == "Bala")
        {
            gamemanager.BalaVida();
            if (gamemanager.balaMorir == true)
            {
                Destroy(collision.gameObject);
                gamemanager.balaMorir = false;
            }
            vida -= gamemanager.DañoBala;
        } //Daño
        if (collision.gameObject.tag == "azada")   
        {
            vida -= gamemanager.DañoHacha;
            gamemanager.AzadaVida();
        }
        if (collision.gameObject.tag == "Bordes")
        {
            int indiceAleatorio = UnityEngine.Random.Range(0, spawner.puntsAparicio.Length); 
            Transform puntAparicioSeleccionat = spawner.puntsAparicio[indiceAleatorio];
            transform.position = puntAparicioSeleccionat.position;
        }
    }



    private void Disparar()
    {
        if (jugador != null)
        {
            // Normalizing makes the projectile speed equal velocidadBala at any distance, for
            // example (3,4) becomes (0.6,0.8) before scaling.
            Vector3 direccion = (jugador.position - transform.position).normalized;
            GameObject proyectil = Instantiate(proyectilPrefab, transform.position, Quaternion.identity);
            // The projectile prefab needs a Rigidbody2D, or GetComponent returns null here.
            proyectil.GetComponent<Rigidbody2D>().velocity = direccion * velocidadBala;
        }
    }                                 
    
    public void mort()
    {
        

        // This enemy is passed to both EliminarEnemig2 and EliminarEnemig in turn.
        if (spawner != null)
        {
            spawner.EliminarEnemig2(gameObject);
        }   //Muerte
        // Vidas is private and assigned nowhere, so it keeps its default of 0 and this block runs
        // on every mort call.
        if (Vidas <= 0)
        {
            if (spawner != null)
            {
                spawner.EliminarEnemig(gameObject);
            }
            gamemanager.AumentarPuntuacion(10);
            gamemanager.Enemigs2Morts++;
            // Two experience orbs spawn 0.2 units apart, so this kill gives twice the experience
            // of Enemig1.
            Instantiate(Exp, new Vector3(transform.position.x - 0.2f, transform.position.y, 40), transform.rotation);
            Instantiate(Exp, new Vector3(transform.position.x, transform.position.y, 40), transform.rotation);
            GameObject explosioo = Instantiate(explosio, new Vector3(transform.position.x, transform.position.y, 50), transform.rotation);
            Destroy(explosioo, cadaver);
            Destroy(gameObject);
        }

    }
}
