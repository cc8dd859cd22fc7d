using UnityEngine;

public class Exp : MonoBehaviour
{
    public GameObject Jugador;
    public float distanciaMaxima = 5f;
    public float velocidad = 2f;

    public gamemanager gamemanager;




    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        Jugador = GameObject.FindGameObjectWithTag("Player");
        gamemanager = FindObjectOfType<gamemanager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Under magic, pickups fly in at a fixed speed of 15; otherwise they use the speed from
        // the game manager.
        if (gamemanager.mag == true)
        {
            velocidad = 15;
        }
        else
        {
            velocidad = gamemanager.ExisPeVelocitat;
        }
        // This only checks that a player exists; movement uses the field found in Start.
        if (GameObject.FindGameObjectWithTag("Player"))
        {
            Vector3 direccion = (Jugador.transform.position - transform.position).normalized;
            if (gamemanager.mag == true)
            {
                transform.position += direccion * velocidad * Time.deltaTime;
            }
            else
            {
                transform.position += direccion * gamemanager.ExisPeVelocitat * Time.deltaTime;
            }
            
        }
        else
        {
            Debug.LogError("Player mort");

        }
    }

    /// <summary>
    /// Each pickup touching the player gives 50 experience and is removed.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            gamemanager.Experiencia += 50;
            Destroy(gameObject);
        }
    }
}
