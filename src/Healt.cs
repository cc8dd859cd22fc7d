/*
 * When the player touches it, sets the shared health to 1000 and removes itself.
 */
using UnityEngine;

public class Healt : MonoBehaviour
{
    public gamemanager gamemanager;


    void Start()
    {
        gamemanager = FindObjectOfType<gamemanager>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            // This sets health to a fixed 1000 instead of adding to it.
            gamemanager.vidaActual = 1000;
            Destroy(gameObject);
        }
    }
}
