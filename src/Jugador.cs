/*
 * Moves the player with the Horizontal and Vertical axes, fires a bullet every tempsDeRecarrega
 * seconds along the last direction moved, and passes contact hits and enemy-bullet hits to the
 * game manager found in Start.
 */
using UnityEngine;

public class Jugador : MonoBehaviour
{
    public gamemanager gamemanager;
    public float velocitatJugador = 5f;
    public float tempsDeRecarrega = 1f;
    public GameObject balaPrefab;
    public float velocitatBala = 10f;
    public float dañoContacte = 2f;
    public float dañoBalaEnemiga = 50f;

    private Vector3 direccio = new Vector3(1, 0, 0);
    private float tiempoUltimoDisparo;

    void Start()
    {
        gamemanager = FindObjectOfType<gamemanager>();
        // The first shot comes one full reload after Start.
        tiempoUltimoDisparo = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (gamemanager.JugadorMort)
        {
            return;
        }
        Vector3 moviment = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0);
        // The bullets follow the last direction moved
        if (moviment.x != 0 || moviment.y != 0)
        {
            // An input of (1,1) gives a bullet direction of about (0.71,0.71), so bullets keep one
            // speed; the step below uses the raw input, so diagonal moves are about 1.41 times
            // faster.
            direccio = moviment.normalized;
        }
        transform.position += moviment * velocitatJugador * Time.deltaTime;

        if (Time.time >= tiempoUltimoDisparo + tempsDeRecarrega)
        {
            Disparar();
            // The next shot is timed from now, not from when it was due, so a late frame delays
            // every later shot.
            tiempoUltimoDisparo = Time.time;
        }
    }

    private void Disparar()
    {
        GameObject bala = Instantiate(balaPrefab, transform.position, Quaternion.identity);
        bala.GetComponent<Rigidbody2D>().velocity = direccio * velocitatBala;
    }

    /// <summary>
    /// Every frame touching an enemy costs dañoContacte.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "EnemigP" || collision.gameObject.tag == "Enemig")
        {
            gamemanager.ModificarVida(dañoContacte);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "BalaEnemiga")
        {
            gamemanager.ModificarVida(dañoBalaEnemiga);
            Destroy(collision.gameObject);
        }
    }
}
