/// <summary>
/// Tag names of the scene objects that the scripts look up.
/// </summary>
public class Tags
{
    public const string CANVAS = "Canvas";
    public const string PLAYER = "Player";
    public const string NIVEL = "Nivel";
    public const string MUSICA = "Musica";
    public const string BTN_NIVEL = "BtnNivel";
    public const string ARTICULO = "Articulo";
}
