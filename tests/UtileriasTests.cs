using System.Linq;
using UnityEngine;
using Xunit;

public class UtileriasTests
{
    /// <summary>
    /// Wraps an Ataque with the given fields in its own GameObject, since the Utilerias calls below
    /// take arrays of GameObjects.
    /// </summary>
    static GameObject movimiento(string nombre, int cantidad, int aumentoDefensa, bool forEnemigo)
    {
        Ataque a = new GameObject(nombre).AddComponent<Ataque>();
        a.cantidad = cantidad;
        a.aumentoDefensa = aumentoDefensa;
        a.forEnemigo = forEnemigo;
        return a.gameObject;
    }

    [Fact]
    public void ElAtaqueAciertaBajoLaSalud()
    {
        // Repeating 200 times checks that 100 always succeeds and 0 never does, rather than
        // passing once by chance.
        for (int i = 0; i < 200; i++)
        {
            Assert.True(Utilerias.realizarAtaque(100));
            Assert.False(Utilerias.realizarAtaque(0));
        }
    }

    [Fact]
    public void ElArregloTieneTantosUnosComoSePiden()
    {
        // The array starts as all ones, so 2 ones and 5 zeros after each call show that earlier
        // contents are overwritten, not added to.
        int[] arreglo = { 1, 1, 1, 1, 1, 1, 1 };
        for (int i = 0; i < 50; i++)
        {
            Utilerias.asignarValoresAleatoriosArreglo(arreglo, 7, 2);
            Assert.Equal(2, arreglo.Count(v => v == 1));
            Assert.Equal(5, arreglo.Count(v => v == 0));
        }
        Assert.True(Utilerias.buscarValorRandom(new[] { 1, 1, 1 }));
        Assert.False(Utilerias.buscarValorRandom(new[] { 0, 0, 0 }));
    }

    [Fact]
    public void LosMovimientosSeEligenPorTipoUsosYDestino()
    {
        GameObject golpe = movimiento("golpe", 1, 0, true);
        GameObject gastado = movimiento("gastado", 0, 0, false);
        GameObject escudo = movimiento("escudo", 2, 10, false);
        GameObject[] todos = { golpe, gastado, escudo };

        Assert.True(Utilerias.validarAtaquesExiste(todos, true));
        Assert.True(Utilerias.validarAtaquesExiste(todos, false));
        Assert.False(Utilerias.validarAtaquesExiste(new[] { golpe, gastado }, false));
        // With both flags false, escudo is the only match; with true then false, nothing matches.
        Assert.Same(escudo, Utilerias.validarAtaques(todos, false, false));
        Assert.Same(golpe, Utilerias.validarAtaques(todos, true, true));
        Assert.Null(Utilerias.validarAtaques(todos, true, false));
        Assert.False(Utilerias.buscarAtaqueNotForEnemy(todos));
        Assert.True(Utilerias.buscarAtaqueNotForEnemy(new[] { movimiento("furia", 1, 0, false) }));
    }
}
