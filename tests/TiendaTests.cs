/*
 * Checks the level menu and the shop: coin and stock digits drawn as textures, level locks, music,
 * help, rating, rewarded ads, and buying, equipping and using clothing, attacks and medicine. Each
 * test starts the game from a save made in Partida.iniciar, drives it with text orders, and reads
 * buttons, sprite and texture names, the data in memory and the saved file. Products and
 * indicators are found by path under canvas/tienda, with product objects named after the article.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class TiendaTests
{
    /// <summary>
    /// Path of the shop's stat and action indicators, such as comprar, usar and the digit textures.
    /// </summary>
    const string INDICADORES = "canvas/tienda/indicadores/";

    static Producto producto(string menu, string nombre)
    {
        return Partida.buscar("canvas/tienda/" + menu + "/" + nombre).GetComponent<Producto>();
    }

    /// <summary>
    /// index is the article's position in Escenas.ATAQUES; a name not listed there gets -1.
    /// </summary>
    static void dineroYAtaques(int monedas, params string[] comprados)
    {
        Partida.iniciar(d =>
        {
            d.numeroMonedas = monedas;
            foreach (string nombre in comprados)
                d.ataquesComprados.Add(new ArticuloComprado { nombre = nombre, index = Escenas.ATAQUES.ToList().FindIndex(a => a.nombre == nombre) });
        });
    }

    [Theory]
    [InlineData(7, "007")]
    [InlineData(42, "042")]
    [InlineData(123, "123")]
    public void LasMonedasSeDibujanEnTresDigitos(int monedas, string digitos)
    {
        Partida.iniciar(d => d.numeroMonedas = monedas);
        // Each digit's texture is named by the digit itself, so joining the three names gives the
        // number padded to three places, e.g. 7 as 007.
        Assert.Equal(digitos, Partida.textura("canvas/monedas/centenas") + Partida.textura("canvas/monedas/decenas") + Partida.textura("canvas/monedas/unidades"));
    }

    [Fact]
    public void LosNivelesSeAbrenConElProgresoGuardado()
    {
        Partida.iniciar(d => d.nivel = 3);
        for (int n = 1; n <= 5; n++)
        {
            // With level 3 saved, levels 1 to 3 are open and 4 and 5 show the padlock and are
            // locked.
            Assert.Equal(n > 3, Partida.visible("canvas/niveles/nivel" + n + "/candado"));
            Assert.Equal(n > 3, Partida.buscar("canvas/niveles/nivel" + n).GetComponent<BtnNivel>().bloqueado);
        }
    }

    [Fact]
    public void LaMusicaSeApagaYSeEnciende()
    {
        Partida.iniciar();
        AudioSource audio = Partida.buscar("musicaFondo").GetComponent<AudioSource>();
        Assert.True(audio.isPlaying);
        Partida.ordenes("musica");
        Assert.False(audio.isPlaying);
        // The button's sprite names the state a press would switch to: sonidoOn while the music is
        // off, sonidoOff while it plays.
        Assert.Equal("sonidoOn", Partida.buscar("canvas/musica").GetComponent<Image>().sprite.name);
        Partida.ordenes("musica");
        Assert.True(audio.isPlaying);
        Assert.Equal("sonidoOff", Partida.buscar("canvas/musica").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void LaAyudaSeMuestraYSeOculta()
    {
        Partida.iniciar();
        Partida.ordenes("ayuda");
        Assert.True(Partida.visible("canvas/help"));
        Partida.ordenes("ayuda");
        Assert.False(Partida.visible("canvas/help"));
        // Help hidden by the shop shows again at the next press.
        Partida.ordenes("ayuda", "tienda", "tienda", "ayuda");
        Assert.True(Partida.visible("canvas/help"));
    }

    [Fact]
    public void LaCalificacionSePideDesdeElNivelCincoHastaCalificar()
    {
        // The rate-us banner appears from saved level 5 and is dismissed with ok.
        Partida.iniciar(d => d.nivel = 4);
        Assert.False(Partida.visible("canvas/letreroRateUs"));
        Partida.iniciar(d => d.nivel = 5);
        Assert.True(Partida.visible("canvas/letreroRateUs"));
        Partida.ordenes("ok");
        Assert.False(Partida.visible("canvas/letreroRateUs"));

        TextWriter consola = System.Console.Out;
        StringWriter salida = new StringWriter();
        System.Console.SetOut(salida);
        Partida.ordenes("calificar");
        System.Console.SetOut(consola);
        Assert.Contains("OpenURL: market://", salida.ToString());
        Assert.Equal(1, Partida.guardado().rateUs);
        Assert.False(Partida.visible("canvas/calificar"));
        // Opening and closing the shop shows the other buttons again, but the rate button stays
        // hidden once rated.
        Partida.ordenes("tienda", "tienda");
        Assert.False(Partida.visible("canvas/calificar"));

        // A save already marked as rated shows no banner, even at level 5.
        Partida.iniciar(d => { d.nivel = 5; d.rateUs = 1; });
        Assert.False(Partida.visible("canvas/letreroRateUs"));
    }

    [Theory]
    [InlineData(ShowResult.Finished, 10)]
    [InlineData(ShowResult.Skipped, 0)]
    [InlineData(ShowResult.Failed, 0)]
    public void ElAnuncioVistoHastaElFinalDaDiezMonedas(ShowResult resultado, int monedas)
    {
        Partida.iniciar();
        Advertisement.result = resultado;
        // Only an ad watched to the end pays 10 coins; skipped or failed ads pay nothing.
        Partida.ordenes("anuncio");
        Assert.Equal(monedas, LoadingData.data.numeroMonedas);
        // The tens digit reads 1 for 10 coins and 0 for none.
        Assert.Equal(monedas / 10 + "", Partida.textura("canvas/monedas/decenas"));
        if (monedas > 0)
            Assert.Equal(monedas, Partida.guardado().numeroMonedas);
    }

    [Fact]
    public void LaTiendaSeAbreYSeCierra()
    {
        Partida.iniciar();
        // Opening the shop hides the help, music, rate and ad buttons; closing it shows them
        // again.
        Partida.ordenes("tienda", "ropa", "producto Casco de cuero");
        Assert.True(Partida.visible("canvas/tienda/menuRopa"));
        foreach (string boton in new[] { "ayuda", "musica", "calificar", "anuncio" })
            Assert.False(Partida.visible("canvas/" + boton));
        Partida.ordenes("tienda");
        Assert.False(Partida.visible("canvas/tienda"));
        foreach (string boton in new[] { "ayuda", "musica", "calificar", "anuncio" })
            Assert.True(Partida.visible("canvas/" + boton));
        // Reopening starts with no category open and no indicators shown.
        Partida.ordenes("tienda");
        Assert.False(Partida.visible("canvas/tienda/menuRopa"));
        Assert.False(Partida.visible(INDICADORES.TrimEnd('/')));
    }

    [Fact]
    public void CadaProductoMuestraSuEstado()
    {
        Partida.iniciar(d =>
        {
            d.numeroMonedas = 10;
            d.ropaComprada.Add(new ArticuloComprado { index = 1, nombre = "Casco de hierro", equipado = true });
            d.ropaComprada.Add(new ArticuloComprado { index = 2, nombre = "Camisa de lino" });
        });
        Partida.ordenes("tienda", "ropa");
        // With 10 coins Barba de sabio is out of reach, while the equipped helmet and the owned
        // shirt show their own marks.
        Assert.True(Partida.visible("canvas/tienda/menuRopa/Barba de sabio/noDisponible"));
        Assert.True(Partida.visible("canvas/tienda/menuRopa/Casco de hierro/equipado"));
        Assert.True(Partida.visible("canvas/tienda/menuRopa/Camisa de lino/comprado"));
        Producto casco = producto("menuRopa", "Casco de cuero");
        Assert.True(casco.sePuedeComprar);
        Assert.False(Partida.visible("canvas/tienda/menuRopa/Casco de cuero/noDisponible"));
        // Unavailable by price in another category.
        Partida.ordenes("ataques");
        Assert.True(producto("menuAtaques", "Golpe").sePuedeComprar);
        Assert.True(producto("menuAtaques", "Bola de fuego").noDisponible);
        Partida.ordenes("producto Bola de fuego");
        // An attack out of reach offers no buy button but still shows its damage, 25 as two digit
        // textures, and its burn effect.
        Assert.False(Partida.visible(INDICADORES + "comprar"));
        Assert.Equal("25", Partida.textura(INDICADORES + "ataque1") + Partida.textura(INDICADORES + "ataque2"));
        Assert.True(Partida.visible(INDICADORES + "quemadura"));
        // The stats that a medicine hides show again.
        Partida.ordenes("medicina", "producto Botiquin", "ataques", "producto Bola de fuego");
        Assert.True(Partida.visible(INDICADORES + "ataque1"));
        // Opening clothing after the kit shows the defence indicator again.
        Partida.ordenes("medicina", "producto Botiquin", "ropa", "producto Casco de hierro");
        Assert.True(Partida.visible(INDICADORES + "defensa1"));
    }

    [Fact]
    public void ComprarRopaYAtaquesLosGuarda()
    {
        Partida.iniciar(d => d.numeroMonedas = 30);
        // The iron helmet costs 20 (30 to 10 coins) and Patada costs 10 (10 to 0).
        Partida.ordenes("tienda", "ropa", "producto Casco de hierro", "comprar");
        Assert.Equal(10, LoadingData.data.numeroMonedas);
        Assert.True(producto("menuRopa", "Casco de hierro").comprado);
        Assert.True(producto("menuRopa", "Casco de cuero").sePuedeComprar);
        Partida.ordenes("ataques", "producto Patada", "comprar");
        Data guardado = Partida.guardado();
        Assert.Equal(0, guardado.numeroMonedas);
        Assert.Equal("Casco de hierro", guardado.ropaComprada.Single().nombre);
        Assert.Equal("Patada", guardado.ataquesComprados.Single().nombre);
        // A bought attack is saved but not equipped.
        Assert.False(guardado.ataquesComprados.Single().equipado);
        Assert.True(producto("menuAtaques", "Patada").comprado);
        // With no coins left, Golpe becomes unavailable.
        Assert.True(producto("menuAtaques", "Golpe").noDisponible);
        Assert.Equal("0", Partida.textura("canvas/monedas/decenas"));
    }

    [Fact]
    public void ComprarMedicinaSubeLaExistencia()
    {
        Partida.iniciar(d => { d.numeroMonedas = 7; d.antiQuemaduras = 99; });
        // The kit costs 5 coins, 7 to 2, and its stock is drawn as two digits, 01.
        Partida.ordenes("tienda", "medicina", "producto Botiquin", "comprar");
        Assert.Equal(2, LoadingData.data.numeroMonedas);
        Assert.Equal(1, Partida.guardado().botiquines);
        Assert.Equal("01", Partida.textura("canvas/tienda/menuMedicina/Botiquin/decenas") + Partida.textura("canvas/tienda/menuMedicina/Botiquin/unidades"));
        // Not without the coins, nor at 99.
        Partida.ordenes("producto Botiquin");
        Assert.False(Partida.visible(INDICADORES + "comprar"));
        LoadingData.data.numeroMonedas = 50;
        // 50 coins are enough, but the cream stock is already at 99, so there is no buy button;
        // the antidote, with none held, can be bought.
        Partida.ordenes("producto Crema para quemaduras");
        Assert.False(Partida.visible(INDICADORES + "comprar"));
        Partida.ordenes("producto Antidoto");
        Assert.True(Partida.visible(INDICADORES + "comprar"));
    }

    [Fact]
    public void SoloSeVisteUnaPiezaPorParte()
    {
        Partida.iniciar(d =>
        {
            d.ropaComprada.Add(new ArticuloComprado { index = 0, nombre = "Casco de cuero" });
            d.ropaComprada.Add(new ArticuloComprado { index = 1, nombre = "Casco de hierro" });
        });
        // Equipping is saved at once and marks the product as equipped.
        Partida.ordenes("tienda", "ropa", "producto Casco de cuero", "usar");
        Assert.True(LoadingData.data.ropaComprada[0].equipado);
        Assert.True(Partida.guardado().ropaComprada[0].equipado);
        Assert.True(producto("menuRopa", "Casco de cuero").equipado);
        Partida.ordenes("producto Casco de hierro");
        // While the leather helmet is worn, the iron one offers no usar button: one piece per
        // part.
        Assert.False(Partida.visible(INDICADORES + "usar"));
        Partida.ordenes("producto Casco de cuero");
        // The usar button's sprite names the action: desequipar for the worn piece.
        Assert.Equal("desequipar", Partida.buscar(INDICADORES + "usar").GetComponent<Image>().sprite.name);
        // Taking off the leather helmet frees the part, so the iron one offers equipar.
        Partida.ordenes("usar", "producto Casco de hierro");
        Assert.False(LoadingData.data.ropaComprada[0].equipado);
        Assert.True(Partida.visible(INDICADORES + "usar"));
        Assert.Equal("equipar", Partida.buscar(INDICADORES + "usar").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void SeEquipanHastaCuatroAtaques()
    {
        // Five attacks are owned and none is equipped; the coins don't matter here.
        dineroYAtaques(0, "Golpe", "Patada", "Escudo", "Furia", "Dardo venenoso");
        Partida.ordenes("tienda", "ataques");
        foreach (string nombre in new[] { "Golpe", "Patada", "Escudo", "Furia" })
            Partida.ordenes("producto " + nombre, "usar");
        Assert.Equal(new[] { "Golpe", "Patada", "Escudo", "Furia" }, LoadingData.data.ataques.Select(a => a.nombre));
        Partida.ordenes("producto Dardo venenoso");
        // With four equipped, the fifth gets no usar button.
        Assert.False(Partida.visible(INDICADORES + "usar"));
        Partida.ordenes("producto Patada", "usar", "producto Dardo venenoso", "usar");
        // Taking off Patada removes it from the list without disturbing the order; the new attack
        // is added at the end.
        Assert.Equal(new[] { "Golpe", "Escudo", "Furia", "Dardo venenoso" }, Partida.guardado().ataques.Select(a => a.nombre));
        // In ataquesComprados, index 1 is Patada and index 4 is Dardo venenoso, in the order they
        // were bought.
        Assert.False(LoadingData.data.ataquesComprados[1].equipado);
        Assert.True(LoadingData.data.ataquesComprados[4].equipado);
    }

    [Fact]
    public void LaMedicinaSeUsaEnLaTienda()
    {
        Partida.iniciar(d => { d.salud = 90; d.botiquines = 1; d.quemado = true; d.antiQuemaduras = 2; });
        Partida.ordenes("tienda", "medicina", "producto Botiquin", "usar");
        // Health 90 plus the kit stops at 100, and with the last kit gone its usar button hides.
        Assert.Equal(100, LoadingData.data.salud);
        Assert.Equal(0, Partida.guardado().botiquines);
        Partida.ordenes("producto Botiquin");
        Assert.False(Partida.visible(INDICADORES + "usar"));
        Partida.ordenes("producto Crema para quemaduras", "usar");
        // The cream cures the burn and its stock drops from 2 to 1, drawn as 1 in the units digit.
        Assert.False(Partida.guardado().quemado);
        Assert.Equal(1, LoadingData.data.antiQuemaduras);
        Assert.Equal("1", Partida.textura("canvas/tienda/menuMedicina/Crema para quemaduras/unidades"));
    }
}
