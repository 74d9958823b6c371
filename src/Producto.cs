using UnityEngine;

/// <summary>
/// Shop product. tipoProducto 1 clothing, 2 attack, 3 medicine. Its first three children mark it
/// not available, bought and equipped; medicine keeps children 3 and 4 for its stock digits.
/// </summary>
public class Producto : MonoBehaviour
{
    public int tipoProducto;
    public int index;
    public string nombre;
    public int precio;
    public int nivel;
    public int ataque;
    public int defensa;
    public bool envenenamiento;
    public bool paralisis;
    public bool quemadura;
    public bool salud;

    public bool comprado;
    public bool equipado;
    public bool sePuedeComprar;
    public bool noDisponible;

    public void productoND()
    {
        marcar(0);
    }

    public void productoComprado()
    {
        marcar(1);
    }

    public void productoEquipado()
    {
        marcar(2);
    }

    public void productoDisponible()
    {
        marcar(-1);
    }

    // Shows the marker at index and hides the other two.
    private void marcar(int index)
    {
        for (int i = 0; i < 3; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == index);
        }
    }
}
