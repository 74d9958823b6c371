/// <summary>
/// Battle messages; the ones that a fighter's name comes before start with a space.
/// </summary>
public class Mensajes
{
    public const string ATAQUE = " usa ";
    public const string ATAQUE_FALLADO = " falló el ataque";
    public const string SALUD_RECUPERADA = " recupera salud +";
    public const string QUEMADO_NO = " ya no está quemado";
    public const string ENVENENADO_NO = " ya no está envenenado";
    public const string PARALIZADO_NO = " ya no está paralizado";
    public const string TURNO_ENEMIGO = "Turno del enemigo";
    public const string GANASTE = "¡Ganaste!";
    public const string PERDISTE = "Perdiste";
}
