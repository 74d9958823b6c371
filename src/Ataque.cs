using UnityEngine;

/// <summary>
/// A fighter's move. A move whose aumentoDefensa is not 0 is a defence; forEnemigo moves go to
/// the other fighter, the others act on their owner.
/// </summary>
public class Ataque : MonoBehaviour
{
    public string nombre;
    public int cantidad;
    public int maximo;
    public int dano;
    public bool forEnemigo;
    public bool quemar;
    public bool paralisar;
    public bool envenenar;
    // Size of the array in which one slot lands the status effect.
    public int porcentaje;
    public int aumentoAtaque;
    public int aumentoDefensa;
}
