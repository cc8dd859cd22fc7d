using UnityEngine;

public class Hacada : MonoBehaviour
{
    public GameObject jugador;
    public float velocidadGiro = 100f;
    public float distanciaAlrededor = 2f;
    public float velocidadRotacion = 50f;
    public Vector3 ejeRotacion = Vector3.up;
    public float alturaEncima = 2.5f;
    public gamemanager gamemanager;


    void Start()
    {
        gamemanager = FindObjectOfType<gamemanager>();
    }
    /// <summary>
    /// The axe spins on its own axis and also orbits the player, moving its offset by
    /// velocidadRotacion degrees per second.
    /// </summary>
    void Update()
    {
        // Haz girar el objeto hijo sobre su propio eje cada frame
        transform.Rotate(Vector3.forward * velocidadGiro * Time.deltaTime);

        // Calcula la dirección hacia el objeto hijo relativo al objeto para rotar alrededor de él
        Vector3 direccionAlJugador = transform.position - jugador.transform.position;

        // Calcula la nueva posición después de la rotación alrededor del objeto hijo
        Vector3 posicionRotada = Quaternion.Euler(0, 0, velocidadRotacion * Time.deltaTime) * direccionAlJugador;

        // Establece la nueva posición manteniendo el objeto a una distancia constante
        transform.position = jugador.transform.position + posicionRotada;

        // The one-frame teleport puts the axe alturaEncima above the player, after which orbiting
        // goes on from there.
        if (gamemanager.TpAzada == true)
        {
            gamemanager.TpAzada = false;
            Vector3 posicionJugador = jugador.transform.position;
            transform.position = new Vector3(posicionJugador.x, posicionJugador.y + alturaEncima, posicionJugador.z);
        }
    }
}
