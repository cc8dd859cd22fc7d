/*
 * Chases the player, loses health while it overlaps bullets or the axe, and dies through mort,
 * which updates the shared score and kill count and spawns pickups and an explosion. Shared values
 * such as the magic flag, damage amounts, weapon lives and the heart-drop flag live in the
 * gamemanager found in Start. Touching a Bordes object moves the enemy to a random spawner point.
 */
using UnityEngine;

public class Enemig1 : MonoBehaviour
{
    public gamemanager gamemanager;
    public float velocitatEnemic;
    public float cadaver;
    public float vida = 1;
    public GameObject Jugador;
    public GameObject Exp; 
    public GameObject Healt;

    private int multiplicador = 1;
    public Spawner spawner;
    public GameObject explosio;
    private bool velocidadIncrementada = false;
    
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
        // While magic is active, every enemy of this kind dies on its next frame.
        if (gamemanager.mag == true)
        {
            mort();
        }
        // Runs once per enemy: enemies alive or spawned after 10 kills each add 0.5 to their own
        // speed.
        if (gamemanager.Enemigs1Morts >= 10 && !velocidadIncrementada)
        {
            velocitatEnemic += 0.5f;
            velocidadIncrementada = true;
        }
        // The !mag check stops a second mort call in the same frame as the magic kill above.
        if(vida <= 0 && !gamemanager.mag) {
            mort();
        }
        
        
    }



    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Bala")
        {
            // BalaVida counts down a bullet-lives counter shared by all bullets and raises
            // balaMorir when it runs out, so a bullet may pass through several hits before it is
            // destroyed here.
            gamemanager.BalaVida();
            if (gamemanager.balaMorir == true)
            {
                Destroy(collision.gameObject);
                gamemanager.balaMorir = false;
            }
            vida -= gamemanager.DañoBala; //Destrucción de las balas
        }
        if (collision.gameObject.tag == "azada")
        {
            vida -= gamemanager.DañoHacha;  //Destrucción del hacha
            gamemanager.AzadaVida();
        }
        if (collision.gameObject.tag == "Bordes")
        {
            // Random.Range with int bounds excludes the upper one, so the index is 0 to Length-1.
            int indiceAleatorio = UnityEngine.Random.Range(0, spawner.puntsAparicio.Length); // Obtener un punto de aparición aleatorio
            Transform puntAparicioSeleccionat = spawner.puntsAparicio[indiceAleatorio];
            transform.position = puntAparicioSeleccionat.position;
        }
    }
    public void mort()
    {
        if (spawner != null)
        {
            spawner.EliminarEnemig(gameObject);
        }
        gamemanager.AumentarPuntuacion(5);
        gamemanager.Enemigs1Morts++;
        // donarVida is a one-shot flag set by gamemanager, so only the first enemy to die after it
        // is raised drops a heart, and it clears the flag.
        if (gamemanager.donarVida == true)
        {
            gamemanager.donarVida = false;
            Instantiate(Healt, new Vector3(transform.position.x, transform.position.y, 35), transform.rotation);
            multiplicador++;
        }
        
        // The z values 35, 40 and 50 set the depth of the heart, experience orb and explosion.
        Instantiate(Exp, new Vector3(transform.position.x, transform.position.y, 40), transform.rotation);
        GameObject explosioo = Instantiate(explosio, new Vector3(transform.position.x, transform.position.y, 50), transform.rotation);
        Destroy(explosioo, cadaver);
        Destroy(gameObject);
    }
}
