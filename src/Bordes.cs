using UnityEngine;

public class Bordes : MonoBehaviour
{
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Bullets of either side that reach the border trigger are removed so they never fly on off
    /// screen.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Bala" || collision.gameObject.tag == "BalaEnemiga")
        {
            Destroy(collision.gameObject); 
        }
    }

    /// <summary>
    /// Small enemies pushing against the border collider are destroyed rather than left stuck
    /// against it.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "EnemigP")
        {
            Destroy(collision.gameObject);
        }
    }
}
