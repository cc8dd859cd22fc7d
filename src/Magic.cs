using UnityEngine;

public class Magic : MonoBehaviour
{
    public gamemanager gamemanager;

    void Start()
    {
        gamemanager = FindObjectOfType<gamemanager>();
    }

    /// <summary>
    /// On touch with the player the magic starts and the pickup hides; Enemig4 shows it again
    /// while it lives.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            gamemanager.mag = true;
            gameObject.SetActive(false);
        }
    }
}
