using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public gamemanager gamemanager;
    public Transform[] puntsAparicio;
    public GameObject enemig1Prefab;
    public GameObject enemig2Prefab;
    public GameObject enemig3Prefab;
    public GameObject enemig4Prefab;

    // Waits are in hundredths of a second
    public float maxFrecuenciaGeneracion1 = 200f;
    public float maxFrecuenciaGeneracion2 = 600f;
    public float minFrecuenciaGeneracion = 30f;
    public float tempsEnemig3 = 20f;
    public float Enemig1Top = 10f;
    public float Enemig2Top = 3f;

    private List<GameObject> enemigs1 = new List<GameObject>();
    private List<GameObject> enemigs2 = new List<GameObject>();
    private GameObject enemig4;
    private float properEnemig1;
    private float properEnemig2;
    private float properEnemig3;

    void Start()
    {
        gamemanager = FindObjectOfType<gamemanager>();
        properEnemig1 = Time.time + Espera(maxFrecuenciaGeneracion1);
        properEnemig2 = Time.time + Espera(maxFrecuenciaGeneracion2);
        properEnemig3 = Time.time + tempsEnemig3;
    }

    // Update is called once per frame
    void Update()
    {
        // Enemies destroyed without dying (by a border) also free their place
        enemigs1.RemoveAll(e => e == null);
        enemigs2.RemoveAll(e => e == null);

        if (enemigs1.Count < Enemig1Top && Time.time >= properEnemig1)
        {
            enemigs1.Add(Generar(enemig1Prefab));
            properEnemig1 = Time.time + Espera(maxFrecuenciaGeneracion1);
        }
        if (enemigs2.Count < Enemig2Top && Time.time >= properEnemig2)
        {
            enemigs2.Add(Generar(enemig2Prefab));
            properEnemig2 = Time.time + Espera(maxFrecuenciaGeneracion2);
        }
        // Enemig3 never reports its death, so it comes at a fixed interval with no cap
        if (Time.time >= properEnemig3)
        {
            Generar(enemig3Prefab);
            properEnemig3 = Time.time + tempsEnemig3;
        }
        if (gamemanager.Enemig4Bool && enemig4 == null)
        {
            enemig4 = Generar(enemig4Prefab);
        }
    }

    private float Espera(float maxFrecuencia)
    {
        // The wait never falls below the floor, however low the level steps push the bound
        return Random.Range(minFrecuenciaGeneracion, maxFrecuencia < minFrecuenciaGeneracion ? minFrecuenciaGeneracion : maxFrecuencia) / 100f;
    }

    private GameObject Generar(GameObject prefab)
    {
        Transform punt = puntsAparicio[Random.Range(0, puntsAparicio.Length)];
        return Instantiate(prefab, punt.position, Quaternion.identity);
    }

    public void EliminarEnemig(GameObject enemig)
    {
        enemigs1.Remove(enemig);
    }

    public void EliminarEnemig2(GameObject enemig)
    {
        enemigs2.Remove(enemig);
    }

    public void EliminarEnemig4(GameObject enemig)
    {
        enemig4 = null;
    }
}
