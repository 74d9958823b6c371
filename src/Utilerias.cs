using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Random rolls and move lookups of the battle.
/// </summary>
public class Utilerias
{
    /// <summary>
    /// An attack lands when a roll of 0 to 99 is below the attacker's health.
    /// </summary>
    public static bool realizarAtaque(float salud)
    {
        return Random.Range(0, 100) < salud;
    }

    /// <summary>
    /// Puts 1 in cantidad different random slots of the first tamanio, 0 in the others.
    /// </summary>
    public static void asignarValoresAleatoriosArreglo(int[] arreglo, int tamanio, int cantidad)
    {
        for (int i = 0; i < tamanio; i++)
        {
            arreglo[i] = 0;
        }
        for (int i = 0; i < cantidad; i++)
        {
            int posicion = Random.Range(0, tamanio);
            while (arreglo[posicion] == 1)
            {
                posicion = Random.Range(0, tamanio);
            }
            arreglo[posicion] = 1;
        }
    }

    public static bool buscarValorRandom(int[] arreglo)
    {
        return arreglo[Random.Range(0, arreglo.Length)] == 1;
    }

    /// <summary>
    /// Is there a move of that kind (attack when ataque is true, else defence) with uses left.
    /// </summary>
    public static bool validarAtaquesExiste(GameObject[] ataques, bool ataque)
    {
        return disponibles(ataques, ataque).Any();
    }

    /// <summary>
    /// A random move of that kind with uses left whose forEnemigo matches, or null.
    /// </summary>
    public static GameObject validarAtaques(GameObject[] ataques, bool ataque, bool forEnemigo)
    {
        List<GameObject> opciones = disponibles(ataques, ataque).Where(a => a.GetComponent<Ataque>().forEnemigo == forEnemigo).ToList();
        if (opciones.Count == 0)
        {
            return null;
        }
        return opciones[Random.Range(0, opciones.Count)];
    }

    public static bool buscarAtaqueNotForEnemy(GameObject[] ataques)
    {
        return disponibles(ataques, true).Any(a => !a.GetComponent<Ataque>().forEnemigo);
    }

    private static IEnumerable<GameObject> disponibles(GameObject[] ataques, bool ataque)
    {
        return ataques.Where(a => a.GetComponent<Ataque>().cantidad > 0
            && (a.GetComponent<Ataque>().aumentoDefensa == 0) == ataque);
    }
}
