/*
 * Serializable containers for saved game data. Data holds the player's level, items, status flags,
 * health, coins and owned attacks with their counts, plus purchased attacks and clothing as
 * ArticuloComprado entries.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AtaqueInformacion
{
    public string nombre;
    public int cantidad;
}

[System.Serializable]
public class ArticuloComprado
{
    public int index;
    public bool equipado;
    public string nombre;
}

[System.Serializable]
public class Data
{
    /// <summary>
    /// A new save starts at level 1 with 100 health.
    /// </summary>
    public int nivel = 1;
    public int botiquines;
    public int antiQuemaduras;
    public int antiEnvenenamiento;
    public int antiParalizado;
    public bool envenenado;
    public bool quemado;
    public bool paralizado;
    public float salud = 100.0f;
    public int numeroMonedas;
    public List<AtaqueInformacion> ataques ;
    public List<ArticuloComprado> ataquesComprados;
    public List<ArticuloComprado> ropaComprada;
    public int rateUs;

}
