/*
 * Checks the start of the game: with no save in the fresh folder a new game opens in the level
 * menu at level 1 with full health and nothing bought, and a save written by LoadingData.Save
 * comes back when the game starts again.
 */
using Xunit;

public class InicioTests
{
    [Fact]
    public void SinPartidaGuardadaEmpiezaUnaNuevaEnElMenu()
    {
        Partida.iniciar();
        Assert.Equal(Niveles.MENU_NIVELES, Partida.escena);
        Assert.Equal(1, LoadingData.data.nivel);
        Assert.Equal(100, LoadingData.data.salud);
        Assert.Empty(LoadingData.data.ataques);
        Assert.Empty(LoadingData.data.ataquesComprados);
        Assert.Empty(LoadingData.data.ropaComprada);
    }

    [Fact]
    public void LoGuardadoSeLeeAlIniciar()
    {
        Partida.iniciar(d => { d.nivel = 3; d.numeroMonedas = 42; d.ataques.Add(new AtaqueInformacion { nombre = "Golpe" }); });
        LoadingData.data.botiquines = 7;
        LoadingData.Save();
        // Clearing the data in memory makes Juego.iniciar load it from the save file, so the value
        // changed after the first save shows that Save wrote the latest data.
        LoadingData.data = null;
        Juego.iniciar();
        Assert.Equal(3, LoadingData.data.nivel);
        Assert.Equal(42, LoadingData.data.numeroMonedas);
        Assert.Equal(7, LoadingData.data.botiquines);
        Assert.Equal("Golpe", LoadingData.data.ataques[0].nombre);
    }
}
