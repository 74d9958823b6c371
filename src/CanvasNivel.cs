/*
 * Drives the in-level battle HUD. Start caches the tagged player and its ataques array, builds the
 * attack buttons and writes the names and coin count. Button handlers apply the chosen attack or
 * remedy, and their results appear in the first child of notificaciones, which coroutines clear
 * after a delay. Player actions pass true, which keeps Constantes.TURNO false until the message
 * clears; enemy messages wait two seconds and then call that enemy's accion. The pause, restart
 * and menu methods set Time.timeScale, because pausing sets it to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using System.Collections;


public class CanvasNivel : MonoBehaviour
{
    public GameObject menuAtaquesOpciones;
    public GameObject menuInventarioOpciones;
    public GameObject menuPausaOpciones;
    public GameObject btnPausa;
    public GameObject nombrePlayer;
    public GameObject nombreEnemigo;
    public GameObject notificaciones;

    private GameObject player;
    /// <summary>
    /// Taken from the player at Start. As an array reference, it reflects later changes to each
    /// Ataque's cantidad when the buttons are rebuilt.
    /// </summary>
    private GameObject[] ataques;
    /// <summary>
    /// Lets menuInventario work as a toggle; true means the inventory panel is closed.
    /// </summary>
    private bool menuInventarioCerrado;

    public GameObject aplicarCura;
    public GameObject monedas;
    void Start()
    {
        menuInventarioCerrado = true;
         
        // Start needs an object tagged as the player. Every other method works through this cached
        // reference.
        player = GameObject.FindGameObjectWithTag(Tags.PLAYER);
        ataques = player.GetComponent<Player>().ataques;
        crearBotonesAtaques();
        asignarNombre();
        asignarMonedas();
        
    }

    void Update()
    {
       
    }

    public void asignarMonedas()
    {
        // The count is written into the first child of monedas.
        monedas.transform.GetChild(0).GetComponent<Text>().text = player.GetComponent<Player>().numeroMonedas + "";
    }

    public void desaparecerGO()
    {
        // Resets time to normal speed so the game is not left frozen if the HUD is hidden during a
        // pause.
        Time.timeScale = 1;
        nombrePlayer.SetActive(false);
        nombreEnemigo.SetActive(false);
        btnPausa.SetActive(false);
        menuAtaquesOpciones.SetActive(false);
        menuInventarioOpciones.SetActive(false);
        menuPausaOpciones.SetActive(false);
    }

    /// <summary>
    /// opc selects the remedy: 1 uses botiquines, 2 antiQuemaduras, 3 antiEnvenenamiento and 4
    /// antiParalizado. A zero counter or any other value applies nothing and only closes the panel.
    /// </summary>
    public void inventario(int opc)
    {

        switch (opc)
        {
            case 1:

                if (player.GetComponent<Player>().botiquines > 0)
                {

                    player.GetComponent<Player>().mostrarObjeto(aplicarCura, 2, 0);
                    player.GetComponent<Player>().botiquines--;
                    // Passing true ends the player's turn, because TURNO stays false until the
                    // message clears.
                    mostrarNotificacion(Constantes.NOMBRE_PLAYER + Mensajes.SALUD_RECUPERADA + Constantes.BOTIQUIN, true);
                    // Health is capped at 100. If salud plus BOTIQUIN would pass 100, salud
                    // becomes exactly 100; otherwise BOTIQUIN is added.
                    if ((player.GetComponent<Player>().salud + Constantes.BOTIQUIN) > 100)
                    {
                        player.GetComponent<Player>().salud = 100;
                    }
                    else
                    {
                        player.GetComponent<Player>().salud += Constantes.BOTIQUIN;
                    }
                }

                break;

            case 2:

                if (player.GetComponent<Player>().antiQuemaduras > 0)
                {
                    player.GetComponent<Player>().mostrarObjeto(aplicarCura, 2, 0);
                    player.GetComponent<Player>().antiQuemaduras--;
                    player.GetComponent<Player>().quemado = false;
                    mostrarNotificacion(Constantes.NOMBRE_PLAYER + Mensajes.QUEMADO_NO, true);
                }


                break;

            case 3:

                if (player.GetComponent<Player>().antiEnvenenamiento > 0)
                {
                    player.GetComponent<Player>().mostrarObjeto(aplicarCura, 2, 0);
                    player.GetComponent<Player>().antiEnvenenamiento--;
                    player.GetComponent<Player>().envenenado = false;
                    mostrarNotificacion(Constantes.NOMBRE_PLAYER + Mensajes.ENVENENADO_NO, true);
                }

                break;

            case 4:

                if (player.GetComponent<Player>().antiParalizado > 0)
                {
                    player.GetComponent<Player>().mostrarObjeto(aplicarCura, 2, 0);
                    player.GetComponent<Player>().antiParalizado--;
                    player.GetComponent<Player>().paralizado = false;
                    mostrarNotificacion(Constantes.NOMBRE_PLAYER + Mensajes.PARALIZADO_NO, true);
                }
                break;

            default:
                break;
        }

        // These buttons are pressed while the panel is open, so this toggle closes it; the flag is
        // then set to closed in either case.
        menuInventario();
        menuInventarioCerrado = true;
    }

    public void menuAtaques(bool bandera)
    {
        // Rebuilt on every call so the counts and hidden empty slots are current before the panel
        // is shown or hidden.
        crearBotonesAtaques();
        menuAtaquesOpciones.SetActive(bandera);
        menuInventarioOpciones.SetActive(false);
        menuInventarioCerrado = true;
    }

    public void menuInventario()
    {
        // When the panel opens, it first closes the attack panel and refreshes the item buttons,
        // so only one of the two panels is visible.
        if (menuInventarioCerrado)
        {
            menuAtaquesOpciones.SetActive(false);
            menuInventarioCerrado = false;
            crearBotonesInventario();
            menuInventarioOpciones.SetActive(true);
        }
        else
        {
            menuInventarioCerrado = true;
            menuInventarioOpciones.SetActive(false);
        }

    }

    public void limpiarNotificaciones()
    {
        notificaciones.transform.GetChild(0).GetComponent<Text>().text = string.Empty;

    }

    public void mostrarNotificacion(string notificacion, bool fin)
    {
        // The message replaces any text already shown.
        notificaciones.transform.GetChild(0).GetComponent<Text>().text = notificacion;

        // fin true marks the end of the player's action: TURNO is false now and turns true again
        // only when the message clears after 1.5 seconds. fin false only clears the text.
        if (fin)
        {
            Constantes.TURNO = false;
            StartCoroutine("ocultarNotificacionTurno");
        }
        else
        {
            StartCoroutine("ocultarNotificacion");
        }
    }

        public void mostrarNotificacionEnemigo(string notificacion, GameObject enemigo)
    {
        notificaciones.transform.GetChild(0).GetComponent<Text>().text = notificacion;
        // Started from the IEnumerator itself, not by name, so the enemy can be passed in.
        StartCoroutine(ocultarNotificacionEnemigo(enemigo));
    }


    IEnumerator ocultarNotificacionTurno()
    {
        yield return new WaitForSeconds(1.5f);
        limpiarNotificaciones();
        // The turn returns only after the message has been visible for 1.5 seconds.
        Constantes.TURNO = true;
        StopCoroutine("ocultarNotificacionTurno");
    }

    IEnumerator ocultarNotificacion()
    {
        yield return new WaitForSeconds(1.5f);
        limpiarNotificaciones();
        StopCoroutine("ocultarNotificacion");
    }

    IEnumerator ocultarNotificacionEnemigo(GameObject enemigo)
    {
        yield return new WaitForSeconds(2f);
        limpiarNotificaciones();
        // The enemy acts only after its message has been on screen for two seconds and has been
        // cleared.
        enemigo.GetComponent<Enemigo>().accion();
        StopCoroutine("ocultarNotificacionEnemigo");
    }

    /// <summary>
    /// Ataque realizado por el player
    /// </summary>
    /// <param name="index"></param>
    public void ataque(int index)
    {

        // index comes from the buttons and counts from 1, so index 2 reads ataques[1]. The check
        // lets values up to ataques.Length through.
        if (ataques.Length >= index)
        {
            // An attack with no cantidad left does nothing except close the menu.
            if (ataques[index - 1].GetComponent<Ataque>().cantidad > 0)
            {
                // Attacks flagged forEnemigo go to the enemy of the tagged Nivel object. All
                // others are applied to the player through mostrarObjeto with mode 3.
                if (ataques[index - 1].GetComponent<Ataque>().forEnemigo)
                {
                    GameObject nivel = GameObject.FindGameObjectWithTag(Tags.NIVEL);
                    // Utilerias.realizarAtaque decides hit or miss from the player's current
                    // salud.
                    if (Utilerias.realizarAtaque(player.GetComponent<Player>().salud))
                    {
                        mostrarNotificacion(Constantes.NOMBRE_PLAYER + Mensajes.ATAQUE + ataques[index - 1].GetComponent<Ataque>().nombre, true);
                        // On a hit, the enemy receives the attack plus a bonus of aumentoAtaque
                        // and ataqueRopa.
                        nivel.GetComponent<Nivel>().enemigo.GetComponent<Enemigo>().mostrarObjeto(ataques[index - 1], 1, player.GetComponent<Player>().aumentoAtaque + player.GetComponent<Player>().ataqueRopa);
                        // aumentoAtaque lasts for one successful attack and is cleared after it.
                        player.GetComponent<Player>().aumentoAtaque = 0;
                    }
                    else
                    {
                        // On a miss, the enemy's quitarAtaque is still called with the chosen
                        // attack before the turn ends.
                        nivel.GetComponent<Nivel>().enemigo.GetComponent<Enemigo>().quitarAtaque(ataques[index - 1]);
                        mostrarNotificacion(Constantes.NOMBRE_PLAYER + Mensajes.ATAQUE_FALLADO, true);
                    }
                }
                else
                {
                    mostrarNotificacion(Constantes.NOMBRE_PLAYER + Mensajes.ATAQUE + ataques[index - 1].GetComponent<Ataque>().nombre, true);
                    player.GetComponent<Player>().mostrarObjeto(ataques[index - 1], 3, 0);
                }

            }
        }
        // The attack panel closes whatever the outcome, including for an index the check rejected.
        menuAtaques(false);

    }

    private void asignarNombre()
    {
        nombrePlayer.transform.GetComponent<Text>().text = Constantes.NOMBRE_PLAYER;
        nombreEnemigo.transform.GetComponent<Text>().text = Constantes.NOMBRE_ENEMIGO;
    }

    private void crearBotonesInventario()
    {
        // Children 0 to 3 of menuInventarioOpciones are the botiquines, antiEnvenenamiento,
        // antiQuemaduras and antiParalizado buttons, in that order. Each is shown with its count
        // in its own first child only when that count is above zero. Unlike inventario's opc
        // numbers, child 1 is antiEnvenenamiento and child 2 is antiQuemaduras.
        if (player.GetComponent<Player>().botiquines > 0)
        {
            menuInventarioOpciones.transform.GetChild(0).gameObject.SetActive(true);
            menuInventarioOpciones.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Text>().text = player.GetComponent<Player>().botiquines + "";
        }
        else
        {
            menuInventarioOpciones.transform.GetChild(0).gameObject.SetActive(false);
        }
        if (player.GetComponent<Player>().antiEnvenenamiento > 0)
        {
            menuInventarioOpciones.transform.GetChild(1).gameObject.SetActive(true);
            menuInventarioOpciones.transform.GetChild(1).gameObject.transform.GetChild(0).GetComponent<Text>().text = player.GetComponent<Player>().antiEnvenenamiento + "";
        }
        else
        {
            menuInventarioOpciones.transform.GetChild(1).gameObject.SetActive(false);
        }
        if (player.GetComponent<Player>().antiQuemaduras > 0)
        {
            menuInventarioOpciones.transform.GetChild(2).gameObject.SetActive(true);
            menuInventarioOpciones.transform.GetChild(2).gameObject.transform.GetChild(0).GetComponent<Text>().text = player.GetComponent<Player>().antiQuemaduras + "";
        }
        else
        {
            menuInventarioOpciones.transform.GetChild(2).gameObject.SetActive(false);
        }
        if (player.GetComponent<Player>().antiParalizado > 0)
        {
            menuInventarioOpciones.transform.GetChild(3).gameObject.SetActive(true);
            menuInventarioOpciones.transform.GetChild(3).gameObject.transform.GetChild(0).GetComponent<Text>().text = player.GetComponent<Player>().antiParalizado + "";
        }
        else
        {
            menuInventarioOpciones.transform.GetChild(3).gameObject.SetActive(false);
        }
    }

    private void crearBotonesAtaques()
    {
        // Fills up to four attack slots, children 0 to 3 of menuAtaquesOpciones. Each label reads
        // as nombre followed by cantidad/maximo, for example 2/5. A slot is hidden when its attack
        // has no cantidad left or when the array has no attack at that position. Only the first
        // four attacks of a longer array are shown.
        if (ataques.Length >= 1)
        {
            menuAtaquesOpciones.transform.GetChild(0).GetChild(0).GetComponent<Text>().text =
                ataques[0].GetComponent<Ataque>().nombre + " " +
                ataques[0].GetComponent<Ataque>().cantidad + "/" +
                ataques[0].GetComponent<Ataque>().maximo;
            // The label is written even when the slot is about to be hidden, so it is already
            // current if the slot is shown later.
            if (ataques[0].GetComponent<Ataque>().cantidad > 0)
            {
                menuAtaquesOpciones.transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                menuAtaquesOpciones.transform.GetChild(0).gameObject.SetActive(false);
            }

            if (ataques.Length >= 2)
            {
                menuAtaquesOpciones.transform.GetChild(1).GetChild(0).GetComponent<Text>().text =
                ataques[1].GetComponent<Ataque>().nombre + " " +
                ataques[1].GetComponent<Ataque>().cantidad + "/" +
                ataques[1].GetComponent<Ataque>().maximo;
                if (ataques[1].GetComponent<Ataque>().cantidad > 0)
                {
                    menuAtaquesOpciones.transform.GetChild(1).gameObject.SetActive(true);
                }
                else
                {
                    menuAtaquesOpciones.transform.GetChild(1).gameObject.SetActive(false);
                }

                if (ataques.Length >= 3)
                {
                    menuAtaquesOpciones.transform.GetChild(2).GetChild(0).GetComponent<Text>().text =
                 ataques[2].GetComponent<Ataque>().nombre + " " +
                 ataques[2].GetComponent<Ataque>().cantidad + "/" +
                 ataques[2].GetComponent<Ataque>().maximo;
                    if (ataques[2].GetComponent<Ataque>().cantidad > 0)
                    {
                        menuAtaquesOpciones.transform.GetChild(2).gameObject.SetActive(true);
                    }
                    else
                    {
                        menuAtaquesOpciones.transform.GetChild(2).gameObject.SetActive(false);
                    }

                    if (ataques.Length >= 4)
                    {
                        menuAtaquesOpciones.transform.GetChild(3).GetChild(0).GetComponent<Text>().text =
                        ataques[3].GetComponent<Ataque>().nombre + " " +
                        ataques[3].GetComponent<Ataque>().cantidad + "/" +
                        ataques[3].GetComponent<Ataque>().maximo;
                        if (ataques[3].GetComponent<Ataque>().cantidad > 0)
                        {
                            menuAtaquesOpciones.transform.GetChild(3).gameObject.SetActive(true);
                        }
                        else
                        {
                            menuAtaquesOpciones.transform.GetChild(3).gameObject.SetActive(false);
                        }

                    }
                    else
                    {
                        menuAtaquesOpciones.transform.GetChild(3).gameObject.SetActive(false);
                    }
                }
                else
                {
                    menuAtaquesOpciones.transform.GetChild(2).gameObject.SetActive(false);
                    menuAtaquesOpciones.transform.GetChild(3).gameObject.SetActive(false);
                }

            }
            else
            {
                // With a single attack, slots 1 to 3 are hidden.
                menuAtaquesOpciones.transform.GetChild(1).gameObject.SetActive(false);
                menuAtaquesOpciones.transform.GetChild(2).gameObject.SetActive(false);
                menuAtaquesOpciones.transform.GetChild(3).gameObject.SetActive(false);
            }

        }
        else
        {
            // With no attacks at all, every slot is hidden.
            menuAtaquesOpciones.transform.GetChild(0).gameObject.SetActive(false);
            menuAtaquesOpciones.transform.GetChild(1).gameObject.SetActive(false);
            menuAtaquesOpciones.transform.GetChild(2).gameObject.SetActive(false);
            menuAtaquesOpciones.transform.GetChild(3).gameObject.SetActive(false);
        }


    }

    public void menuPausa(bool bandera)
    {
        // The pause button and the pause menu swap visibility. True freezes the game through
        // timeScale 0, and false restores normal speed.
        menuPausaOpciones.SetActive(bandera);
        btnPausa.SetActive(!bandera);
        if (bandera)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }

    }

    public void reiniciar()
    {
        // The level reloads unpaused and with TURNO true, using the scene for the stored
        // Constantes.NIVEL.
        Time.timeScale = 1;
        Constantes.TURNO = true;
        SceneManager.LoadScene(Niveles.NIVEL + Constantes.NIVEL);
    }

    public void menu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(Niveles.MENU_NIVELES);
        // SceneManager.LoadScene finishes loading in a later frame, so the tagged Nivel object
        // still exists here and its borrarTodo can run.
        GameObject nivel = GameObject.FindGameObjectWithTag(Tags.NIVEL);
        nivel.GetComponent<Nivel>().borrarTodo();
    }
}
