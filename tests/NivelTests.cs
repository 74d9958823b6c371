/*
 * Plays combat in level 1 through text orders and checks the rules: damage, misses, status
 * effects, boosts, items, the enemy's turn, pause, restart, and what a win or a loss saves. Each
 * test writes a save with jugar, enters level 1 from the menu, drives the fight with
 * Partida.ordenes, and lets game time pass with Juego.esperar. Objects are found by path on each
 * access, because restarting or loading a scene builds new ones.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class NivelTests
{
    /// <summary>
    /// A property rather than a stored field, so it finds the current player even after a restart
    /// has rebuilt the scene.
    /// </summary>
    static Player player { get { return Partida.buscar("player").GetComponent<Player>(); } }
    static Enemigo enemigo { get { return Partida.buscar("enemigo").GetComponent<Enemigo>(); } }
    static string notificacion { get { return Partida.texto("canvas/notificaciones/texto"); } }

    static Ataque ataque(string luchador, string nombre)
    {
        return Partida.buscar(luchador + "/" + nombre).GetComponent<Ataque>();
    }

    /// <summary>
    /// Names in equipados become the equipped attacks in the save, in that order; guardar can then
    /// change more of the data before it is written.
    /// </summary>
    static void jugar(Action<Data> guardar, params string[] equipados)
    {
        Partida.iniciar(d =>
        {
            foreach (string nombre in equipados)
                d.ataques.Add(new AtaqueInformacion { nombre = nombre });
            guardar?.Invoke(d);
        });
        Partida.ordenes("nivel 1");
    }

    [Fact]
    public void UnNivelAbiertoSeEmpiezaDesdeElMenu()
    {
        Partida.iniciar(d => d.nivel = 2);
        // TURNO is cleared first so the check at the end proves that starting a level gives the
        // turn back to the player.
        Constantes.TURNO = false;
        // The save opens levels up to 2, so asking for level 3 leaves the menu as it is.
        Partida.ordenes("nivel 3");
        Assert.Equal(Niveles.MENU_NIVELES, Partida.escena);
        Partida.ordenes("nivel 2");
        Assert.Equal(Niveles.NIVEL + 2, Partida.escena);
        Assert.Equal(2, Constantes.NIVEL);
        Assert.True(Constantes.TURNO);
    }

    [Fact]
    public void ElCombateEmpiezaConLoEquipado()
    {
        jugar(d =>
        {
            d.numeroMonedas = 12;
            d.ropaComprada.Add(new ArticuloComprado { nombre = "Casco de hierro", equipado = true });
            d.ropaComprada.Add(new ArticuloComprado { nombre = "Camisa de lino" });
        }, "Patada", "Golpe");
        Partida.ordenes("ataques");
        Assert.Equal("Guerrero", Partida.texto("canvas/nombrePlayer"));
        Assert.Equal("Enemigo", Partida.texto("canvas/nombreEnemigo"));
        Assert.Equal("12", Partida.texto("canvas/monedas/texto"));
        // Each button shows the attack's uses as remaining/maximum; with two attacks equipped the
        // third button stays hidden.
        Assert.Equal("Patada 8/8", Partida.texto("canvas/menuAtaques/ataque1/texto"));
        Assert.Equal("Golpe 10/10", Partida.texto("canvas/menuAtaques/ataque2/texto"));
        Assert.False(Partida.visible("canvas/menuAtaques/ataque3"));
        Assert.Equal(5, player.ataqueRopa);
        // Only equipped clothing is shown on the fighter, and its bonus gives ataqueRopa 5.
        Assert.True(Partida.visible("player/Casco de hierro"));
        Assert.False(Partida.visible("player/Camisa de lino"));
    }

    [Fact]
    public void ElAtaqueDelJugadorHiereYPasaElTurno()
    {
        jugar(d => d.ropaComprada.Add(new ArticuloComprado { nombre = "Casco de hierro", equipado = true }), "Golpe");
        enemigo.aumentoDefensa = 5;
        Partida.ordenes("ataques", "ataque 1");
        // (15 + 5 of clothing - 5 of defence) * 1.1 of level 1.
        Assert.Equal(83.5f, enemigo.salud, 3);
        Assert.Equal(9, ataque("player", "Golpe").cantidad);
        Assert.Equal("Guerrero usa Golpe", notificacion);
        Assert.False(Constantes.TURNO);
        Assert.False(Partida.visible("canvas/opciones"));
        // After 1.6 s the enemy's turn is announced, and the options stay hidden through it.
        Juego.esperar(1.6f);
        Assert.Equal(Mensajes.TURNO_ENEMIGO, notificacion);
        Assert.False(Partida.visible("canvas/opciones"));
        // Counting the enemy's uses before its turn lets the check after it prove that exactly one
        // enemy attack was spent.
        int usos = enemigo.ataques.Sum(a => a.GetComponent<Ataque>().cantidad);
        Juego.esperar(3.6f);
        Assert.True(Constantes.TURNO);
        Assert.True(Partida.visible("canvas/opciones"));
        Assert.Equal(usos - 1, enemigo.ataques.Sum(a => a.GetComponent<Ataque>().cantidad));
    }

    [Fact]
    public void ElJugadorFallaConPocaSalud()
    {
        jugar(d => d.salud = 1, "Golpe");
        // Reseeding after the start fixes the random draw that, with 1 health, makes the attack
        // miss; the use is still spent and the turn still passes.
        UnityEngine.Random.InitState(1);
        Partida.ordenes("ataques", "ataque 1");
        Assert.Equal(100, enemigo.salud);
        Assert.Equal("Guerrero falló el ataque", notificacion);
        Assert.Equal(9, ataque("player", "Golpe").cantidad);
        Assert.False(Constantes.TURNO);
    }

    [Fact]
    public void EstadosYMejorasPropias()
    {
        jugar(null, "Dardo venenoso", "Furia", "Golpe");
        // porcentaje is set to 1 before the attack, and the enemy's Caparazon is left with no
        // uses.
        ataque("player", "Dardo venenoso").porcentaje = 1;
        ataque("enemigo", "Caparazon").cantidad = 0;
        Partida.ordenes("ataques", "ataque 1");
        Assert.True(enemigo.envenenado);
        // 5.3 s is the wait these tests use for the enemy's whole turn to pass.
        Juego.esperar(5.3f);
        Partida.ordenes("ataques", "ataque 2");
        Assert.Equal(10, player.aumentoAtaque);
        Assert.Equal("Guerrero usa Furia", notificacion);
        Juego.esperar(5.3f);
        float salud = enemigo.salud;
        // Health is put back to 100 before attacking, since a fighter with low health can miss.
        player.salud = 100;
        Partida.ordenes("ataques", "ataque 3");
        // Golpe 15 plus Furia's 10 gives 25, times 1.1 at level 1 is 27.5 less health; the boost
        // is spent by this one attack.
        Assert.Equal(salud - 25 * 1.1f, enemigo.salud, 3);
        Assert.Equal(0, player.aumentoAtaque);
    }

    [Fact]
    public void LaParalisisDelEnemigoDuraVariosTurnos()
    {
        jugar(null, "Golpe", "Rayo");
        ataque("player", "Rayo").porcentaje = 1;
        // Three rounds of Golpe come first; paralysis from Rayo must then last through the
        // following enemy turn.
        for (int i = 0; i < 3; i++)
        {
            player.salud = 100;
            Partida.ordenes("ataques", "ataque 1");
            Juego.esperar(5.3f);
        }
        player.salud = 100;
        Partida.ordenes("ataques", "ataque 2");
        Assert.True(enemigo.paralizado);
        Juego.esperar(5.3f);
        Assert.True(enemigo.paralizado);
    }

    [Fact]
    public void LaDefensaDelJugadorDuraUnGolpe()
    {
        jugar(null, "Escudo");
        Partida.ordenes("ataques", "ataque 1");
        Assert.Equal(20, player.aumentoDefensa);
        GameObject garra = Partida.buscar("enemigo/Garra");
        player.mostrarObjeto(garra, 1, 2);
        // The first hit is taken by Escudo's 20 of defence; the second costs 12 health, 100 to 88.
        Assert.Equal(100, player.salud);
        player.mostrarObjeto(garra, 1, 2);
        Assert.Equal(88, player.salud);
        Assert.Equal(28, garra.GetComponent<Ataque>().cantidad);
    }

    [Fact]
    public void LosObjetosSeUsanEnCombate()
    {
        jugar(d => { d.salud = 90; d.botiquines = 1; d.envenenado = true; d.antiEnvenenamiento = 1; });
        Partida.ordenes("inventario");
        Assert.Equal("1", Partida.texto("canvas/menuInventario/botiquin/texto"));
        // The cream is hidden since the save holds none of it.
        Assert.False(Partida.visible("canvas/menuInventario/crema"));
        Partida.ordenes("item 1");
        // Health 90 plus 25 from the kit stops at 100, though the message still says +25.
        Assert.Equal(100, player.salud);
        Assert.Equal(0, player.botiquines);
        Assert.Equal("Guerrero recupera salud +25", notificacion);
        Assert.False(Constantes.TURNO);
        Juego.esperar(5.3f);
        Partida.ordenes("inventario");
        Assert.False(Partida.visible("canvas/menuInventario/botiquin"));
        Partida.ordenes("item 2");
        Assert.False(player.envenenado);
        Assert.Equal(0, player.antiEnvenenamiento);
        Assert.Equal("Guerrero ya no está envenenado", notificacion);
    }

    [Fact]
    public void ElEnemigoSeCuraAntesDeAtacar()
    {
        jugar(null, "Golpe");
        enemigo.envenenado = true;
        enemigo.antiEnvenenamiento = 1;
        Partida.ordenes("ataques", "ataque 1");
        // Four seconds into the enemy's turn it has cured itself instead of attacking, so the
        // player keeps full health.
        Juego.esperar(4);
        Assert.False(enemigo.envenenado);
        Assert.Equal("Enemigo ya no está envenenado", notificacion);
        Assert.Equal(100, player.salud);

        enemigo.salud = 40;
        enemigo.botiquines = 1;
        // 4 s plus 1.3 s completes the usual 5.3 s enemy turn before the player attacks again.
        Juego.esperar(1.3f);
        Partida.ordenes("ataques", "ataque 1");
        Juego.esperar(4);
        // Golpe takes 15 × 1.1 = 16.5 from 40, then the kit adds 25, giving 48.5.
        Assert.Equal(40 - 16.5f + 25, enemigo.salud, 3);
        Assert.Equal(0, enemigo.botiquines);
        Assert.Equal("Enemigo recupera salud +25", notificacion);
    }

    [Fact]
    public void LaPausaDetieneLosMensajesYElTurno()
    {
        jugar(null, "Golpe");
        Partida.ordenes("ataques", "ataque 1", "pausa");
        Assert.True(Partida.visible("canvas/menuPausa"));
        // These five seconds pass while paused, so the message and the turn must stay as they
        // were.
        Juego.esperar(5);
        Assert.Equal("Guerrero usa Golpe", notificacion);
        Assert.False(Constantes.TURNO);
        Partida.ordenes("seguir");
        // After resuming, the same 1.6 s as in an unpaused turn brings the enemy's announcement.
        Juego.esperar(1.6f);
        Assert.Equal(Mensajes.TURNO_ENEMIGO, notificacion);
    }

    [Fact]
    public void ReiniciarYVolverAlMenu()
    {
        jugar(null, "Golpe");
        Partida.ordenes("ataques", "ataque 1", "pausa", "reiniciar");
        Assert.Equal(Niveles.NIVEL + 1, Partida.escena);
        // Restarting reloads level 1: enemy health, the uses of Golpe and the turn are fresh, and
        // time runs at normal speed.
        Assert.Equal(100, enemigo.salud);
        Assert.Equal(10, ataque("player", "Golpe").cantidad);
        Assert.True(Constantes.TURNO);
        Assert.Equal(1, Time.timeScale);
        Partida.ordenes("pausa", "menu");
        Assert.Equal(Niveles.MENU_NIVELES, Partida.escena);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GanarAbreElSiguienteNivel()
    {
        // Health with a fraction shows that the win saves health as it is, not rounded.
        jugar(d => { d.botiquines = 2; d.salud = 99.5f; }, "Golpe");
        enemigo.salud = 1;
        Partida.ordenes("ataques", "ataque 1");
        Assert.Equal(Mensajes.GANASTE, notificacion);
        Assert.False(Partida.visible("canvas/btnPausa"));
        Assert.False(Partida.visible("canvas/opciones"));
        Data guardado = Partida.guardado();
        Assert.Equal(2, guardado.nivel);
        Assert.Equal(2, guardado.botiquines);
        Assert.Equal(99.5f, guardado.salud);
        // 2.1 s after the win the game returns to the menu, where level 2 is now unlocked.
        Juego.esperar(2.1f);
        Assert.Equal(Niveles.MENU_NIVELES, Partida.escena);
        Assert.False(Partida.visible("canvas/niveles/nivel2/candado"));

        // A level already won unlocks nothing more.
        Partida.ordenes("nivel 1");
        enemigo.salud = 1;
        Partida.ordenes("ataques", "ataque 1");
        Assert.Equal(2, Partida.guardado().nivel);
    }

    [Fact]
    public void PerderGuardaSaludCero()
    {
        jugar(d => d.botiquines = 1);
        Partida.ordenes("inventario", "item 1");
        // Health below zero is seen within one 0.1 s frame; the save then stores 0, the spent kit
        // and the level unchanged.
        player.salud = -5;
        Juego.esperar(0.1f);
        Assert.Equal(Mensajes.PERDISTE, notificacion);
        Data guardado = Partida.guardado();
        Assert.Equal(0, guardado.salud);
        Assert.Equal(0, guardado.botiquines);
        Assert.Equal(1, guardado.nivel);
        Juego.esperar(2.1f);
        Assert.Equal(Niveles.MENU_NIVELES, Partida.escena);
    }
}
