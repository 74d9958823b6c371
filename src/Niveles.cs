/// <summary>
/// Scene names: a level scene is NIVEL followed by its number.
/// </summary>
public class Niveles
{
    public const string NIVEL = "Nivel";
    public const string MENU_NIVELES = "MenuNiveles";
}
