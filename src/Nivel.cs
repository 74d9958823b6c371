using UnityEngine;
using System.Collections;

/// <summary>
/// Runs a level: hands the turn to the enemy once the player's message has cleared and back once
/// the enemy's has, shows the player's buttons only on the player's turn, and ends the fight
/// when a fighter falls.
/// </summary>
public class Nivel : MonoBehaviour
{
    public GameObject enemigo;
    // The player's action buttons.
    public GameObject opciones;

    private GameObject player;
    private GameObject canvas;
    private bool turnoAnterior;
    private bool turnoEnemigo;
    private bool fin;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag(Tags.PLAYER);
        canvas = GameObject.FindGameObjectWithTag(Tags.CANVAS);
        turnoAnterior = Constantes.TURNO;
    }

    void Update()
    {
        if (fin)
        {
            return;
        }
        if (enemigo.GetComponent<Enemigo>().salud <= 0 || player.GetComponent<Player>().salud <= 0)
        {
            terminar();
            return;
        }
        // A turn-ending message has just cleared.
        if (Constantes.TURNO && !turnoAnterior)
        {
            turnoEnemigo = !turnoEnemigo;
            if (turnoEnemigo)
            {
                Constantes.TURNO = false;
                canvas.GetComponent<CanvasNivel>().mostrarNotificacionEnemigo(Mensajes.TURNO_ENEMIGO, enemigo);
            }
        }
        turnoAnterior = Constantes.TURNO;
        opciones.SetActive(Constantes.TURNO);
    }

    private void terminar()
    {
        fin = true;
        CanvasNivel canvasNivel = canvas.GetComponent<CanvasNivel>();
        Player p = player.GetComponent<Player>();
        bool gano = enemigo.GetComponent<Enemigo>().salud <= 0;
        // The pending turn handover would clear the message.
        canvasNivel.StopCoroutine("ocultarNotificacionTurno");
        canvasNivel.desaparecerGO();
        opciones.SetActive(false);
        canvasNivel.mostrarNotificacion(gano ? Mensajes.GANASTE : Mensajes.PERDISTE, false);

        // A win of the highest level reached unlocks the next one.
        if (gano && Constantes.NIVEL >= LoadingData.data.nivel)
        {
            LoadingData.data.nivel++;
        }
        LoadingData.data.botiquines = p.botiquines;
        LoadingData.data.antiQuemaduras = p.antiQuemaduras;
        LoadingData.data.antiEnvenenamiento = p.antiEnvenenamiento;
        LoadingData.data.antiParalizado = p.antiParalizado;
        LoadingData.data.quemado = p.quemado;
        LoadingData.data.envenenado = p.envenenado;
        LoadingData.data.paralizado = p.paralizado;
        LoadingData.data.salud = p.salud > 0 ? p.salud : 0;
        LoadingData.Save();
        StartCoroutine(volverMenu(canvasNivel));
    }

    IEnumerator volverMenu(CanvasNivel canvasNivel)
    {
        yield return new WaitForSeconds(2f);
        canvasNivel.menu();
    }

    /// <summary>
    /// Destroys the level's fighters while the menu scene loads.
    /// </summary>
    public void borrarTodo()
    {
        Destroy(player);
        Destroy(enemigo);
    }
}
