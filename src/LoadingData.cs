using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// First scene: loads the saved game (or starts a new one) and opens the level menu.
/// </summary>
public class LoadingData : MonoBehaviour
{
    public static Data data;

    void Start()
    {
        string ruta = Application.persistentDataPath + "/data.json";
        if (File.Exists(ruta))
        {
            data = JsonUtility.FromJson<Data>(File.ReadAllText(ruta));
        }
        else
        {
            // Data leaves its lists null, and the shop counts them.
            data = new Data();
            data.ataques = new List<AtaqueInformacion>();
            data.ataquesComprados = new List<ArticuloComprado>();
            data.ropaComprada = new List<ArticuloComprado>();
        }
        SceneManager.LoadScene(Niveles.MENU_NIVELES);
    }

    public static void Save()
    {
        File.WriteAllText(Application.persistentDataPath + "/data.json", JsonUtility.ToJson(data));
    }
}
