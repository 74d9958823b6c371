using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: registers the scenes, runs frames and presses the buttons that are typed.
/// </summary>
public static class Juego
{
    // Each scene's buttons by their command words, as Unity's onClick joins them.
    static Dictionary<string, (GameObject objeto, Action accion)> botones = new Dictionary<string, (GameObject, Action)>();

    public static void boton(string palabras, GameObject objeto, Action accion)
    {
        botones[palabras] = (objeto, accion);
    }

    public static void registrarEscena(string nombre, Action constructor)
    {
        SceneManager.RegisterScene(nombre, () =>
        {
            Console.WriteLine("== escena " + nombre + " ==");
            botones.Clear();
            constructor();
        });
    }

    /// <summary>Loads the first scene, which opens the level menu.</summary>
    public static void iniciar()
    {
        Escenas.registrar();
        SceneManager.LoadScene(Escenas.INICIO);
        PlayerLoop.RunFrame();
        PlayerLoop.RunFrame();
    }

    /// <summary>Runs one command, then a frame.</summary>
    public static void ejecutar(string linea)
    {
        linea = linea.Trim();
        if (linea == "ver")
        {
            Console.Write(ver());
        }
        else if (linea.StartsWith("esperar "))
        {
            esperar(float.Parse(linea.Substring(8), CultureInfo.InvariantCulture));
        }
        else if (!botones.ContainsKey(linea))
        {
            Console.WriteLine("no hay tal orden: " + linea);
        }
        else if (!botones[linea].objeto.activeInHierarchy)
        {
            Console.WriteLine("no se muestra: " + linea);
        }
        else
        {
            botones[linea].accion();
        }
        PlayerLoop.RunFrame();
    }

    /// <summary>Runs the frames of that many seconds.</summary>
    public static void esperar(float segundos)
    {
        for (int i = 0; i < Math.Round(segundos / PlayerLoop.frameTime); i++)
            PlayerLoop.RunFrame();
    }

    /// <summary>Every active object of the scene, one a line, indented by depth.</summary>
    public static string ver()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject raiz in SceneManager.GetActiveScene().GetRootGameObjects())
            ver(raiz.transform, 0, sb);
        return sb.ToString();
    }

    static void ver(Transform t, int nivel, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf)
            return;
        sb.Append(new string(' ', 2 * nivel)).Append(t.name);
        if (t.GetComponent<Text>() != null)
            sb.Append(" \"").Append(t.GetComponent<Text>().text).Append('"');
        if (t.GetComponent<RawImage>()?.texture != null)
            sb.Append(" [").Append(t.GetComponent<RawImage>().texture.name).Append(']');
        if (t.GetComponent<Image>()?.sprite != null)
            sb.Append(" <").Append(t.GetComponent<Image>().sprite.name).Append('>');
        if (t.localScale.x != 1)
            sb.Append(" x").Append(t.localScale.x.ToString("0.##", CultureInfo.InvariantCulture));
        sb.AppendLine();
        for (int i = 0; i < t.childCount; i++)
            ver(t.GetChild(i), nivel + 1, sb);
    }
}
