using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The player's fighter: state loaded from the save, equipped attacks and clothing, health bar
/// (child 0, its fill child 0) and the place of effects (child 1).
/// </summary>
public class Player : MonoBehaviour
{
    // The scene sets every attack the player can own; Awake keeps the equipped ones.
    public GameObject[] ataques;

    public int numeroMonedas;
    public int botiquines;
    public int antiQuemaduras;
    public int antiEnvenenamiento;
    public int antiParalizado;
    public bool quemado;
    public bool envenenado;
    public bool paralizado;
    public float salud;

    public int aumentoAtaque;
    public int aumentoDefensa;
    // Sum of the attack of the clothing worn.
    public int ataqueRopa;

    void Awake()
    {
        Data data = LoadingData.data;
        numeroMonedas = data.numeroMonedas;
        botiquines = data.botiquines;
        antiQuemaduras = data.antiQuemaduras;
        antiEnvenenamiento = data.antiEnvenenamiento;
        antiParalizado = data.antiParalizado;
        quemado = data.quemado;
        envenenado = data.envenenado;
        paralizado = data.paralizado;
        salud = data.salud;

        // Equipped attacks, in the order they were equipped.
        List<GameObject> equipados = new List<GameObject>();
        foreach (AtaqueInformacion info in data.ataques)
        {
            GameObject ataque = ataques.FirstOrDefault(a => a.GetComponent<Ataque>().nombre == info.nombre);
            if (ataque != null)
            {
                equipados.Add(ataque);
            }
        }
        ataques = equipados.ToArray();

        ataqueRopa = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Producto ropa = transform.GetChild(i).GetComponent<Producto>();
            if (ropa != null)
            {
                bool puesta = data.ropaComprada.Any(r => r.nombre == ropa.nombre && r.equipado);
                ropa.gameObject.SetActive(puesta);
                if (puesta)
                {
                    ataqueRopa += ropa.ataque;
                }
            }
        }
    }

    void Update()
    {
        // The bar scales by salud / 100, never below 0.
        float escalaPV = salud / 100;
        if (escalaPV <= 0)
            escalaPV = 0.0f;
        transform.GetChild(0).GetChild(0).localScale = new Vector3(escalaPV, 1, 1);
    }

    public void recibirAtaque(int dano)
    {
        float danoRecibido = dano - aumentoDefensa;
        if (danoRecibido < 0)
            danoRecibido = 0.0f;
        salud -= danoRecibido;
        // A defence buff lasts one hit.
        aumentoDefensa = 0;
    }

    /// <summary>
    /// tipo 1 an incoming attack with its status chance, 2 a copy of the effect, 3 the player's
    /// own buff move.
    /// </summary>
    public void mostrarObjeto(GameObject obj, int tipo, int aumento)
    {
        Vector3 position = transform.GetChild(1).transform.position;
        position.z = -0.5f;
        obj.transform.position = position;

        if (tipo == 1)
        {
            obj.SetActive(true);
            quitarAtaque(obj);
            recibirAtaque(obj.GetComponent<Ataque>().dano + aumento);
            Ataque ataque = obj.GetComponent<Ataque>();
            if (ataque.quemar || ataque.paralisar || ataque.envenenar)
            {
                int[] arreglo = new int[ataque.porcentaje];
                Utilerias.asignarValoresAleatoriosArreglo(arreglo, ataque.porcentaje, 1);
                if (Utilerias.buscarValorRandom(arreglo))
                {
                    quemado |= ataque.quemar;
                    paralizado |= ataque.paralisar;
                    envenenado |= ataque.envenenar;
                }
            }
        }
        else if (tipo == 2)
            Instantiate(obj, position, obj.transform.rotation);
        else if (tipo == 3)
        {
            obj.SetActive(true);
            quitarAtaque(obj);
            if (obj.GetComponent<Ataque>().aumentoDefensa != 0)
            {
                aumentoDefensa = obj.GetComponent<Ataque>().aumentoDefensa;
            }
            if (obj.GetComponent<Ataque>().aumentoAtaque != 0)
            {
                aumentoAtaque = obj.GetComponent<Ataque>().aumentoAtaque;
            }
        }
    }

    public void quitarAtaque(GameObject obj)
    {
        obj.GetComponent<Ataque>().cantidad--;
    }
}
