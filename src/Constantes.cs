/// <summary>
/// Fighters' names, healing amounts, clothing slot words and the game's shared state.
/// </summary>
public class Constantes
{
    public const string NOMBRE_PLAYER = "Guerrero";
    public const string NOMBRE_ENEMIGO = "Enemigo";

    public const int BOTIQUIN = 25;
    public const int BOTIQUIN_GRANDE = 50;

    // A clothing name holds the word of its slot.
    public const string PANTALON = "Pantalon";
    public const string CASCO = "Casco";
    public const string CAMISA = "Camisa";
    public const string BARBA = "Barba";

    // True while the player may act.
    public static bool TURNO = true;
    // The level being played.
    public static int NIVEL;
    public static bool MUSICA = true;
}
