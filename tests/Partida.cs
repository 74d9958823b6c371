using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The tests share the engine's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, in a new save folder, and reads the scene.
/// </summary>
static class Partida
{
    /// <summary>With guardar, a save made from new data is written first.</summary>
    public static void iniciar(Action<Data> guardar = null)
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Constantes.MUSICA = true;
        Constantes.TURNO = true;
        Time.timeScale = 1;
        Advertisement.result = ShowResult.Finished;
        UnityEngine.Random.InitState(0);
        if (guardar != null)
        {
            LoadingData.data = new Data
            {
                ataques = new List<AtaqueInformacion>(),
                ataquesComprados = new List<ArticuloComprado>(),
                ropaComprada = new List<ArticuloComprado>(),
            };
            guardar(LoadingData.data);
            LoadingData.Save();
        }
        Juego.iniciar();
    }

    public static void ordenes(params string[] ordenes)
    {
        foreach (string orden in ordenes)
            Juego.ejecutar(orden);
    }

    public static string escena { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>The object at a path of names from a root of the scene.</summary>
    public static GameObject buscar(string ruta)
    {
        string[] nombres = ruta.Split('/');
        Transform t = SceneManager.GetActiveScene().GetRootGameObjects().First(o => o.name == nombres[0]).transform;
        foreach (string nombre in nombres.Skip(1))
            t = Enumerable.Range(0, t.childCount).Select(t.GetChild).First(h => h.name == nombre);
        return t.gameObject;
    }

    public static bool visible(string ruta) { return buscar(ruta).activeInHierarchy; }

    public static string texto(string ruta) { return buscar(ruta).GetComponent<Text>().text; }

    public static string textura(string ruta) { return buscar(ruta).GetComponent<RawImage>().texture.name; }

    public static Data guardado()
    {
        return JsonUtility.FromJson<Data>(File.ReadAllText(Application.persistentDataPath + "/data.json"));
    }
}
