using System;

/// <summary>
/// Starts the game and reads one command a line until the input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Juego.iniciar();
        string linea;
        while ((linea = Console.ReadLine()) != null)
        {
            if (linea.Trim() != "")
                Juego.ejecutar(linea);
        }
    }
}
