/*
 * Builds every scene of the game in code. registrar hands Juego one constructor per scene name,
 * and Juego runs it when that scene loads. Each constructor creates GameObjects with nuevo,
 * attaches components and binds command words to buttons through Juego.boton. The menu turns the
 * ROPA, ATAQUES and MEDICINA tables into shop products. Each level builds the battle canvas, a
 * player holding every table attack and clothing piece, an enemy scaled by the level number, and
 * the Nivel object. Child order matters throughout, because Producto, Player and CanvasTienda read
 * children by index.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as Unity's scenes would hold them; the art is named blank
/// placeholders.
/// </summary>
public static class Escenas
{
    /// <summary>
    /// Name of the scene Juego.iniciar loads first; its only object carries LoadingData, whose
    /// Start loads the level menu.
    /// </summary>
    public const string INICIO = "Inicio";

    // Clothing of the shop and of the player: name (with its slot's word), price, level, attack, defence.
    public static readonly (string nombre, int precio, int nivel, int ataque, int defensa)[] ROPA =
    {
        ("Casco de cuero", 10, 0, 0, 5),
        ("Casco de hierro", 20, 0, 5, 10),
        ("Camisa de lino", 10, 0, 5, 5),
        ("Pantalon de tela", 10, 0, 0, 7),
        ("Barba de sabio", 20, 2, 10, 0),
    };

    // Attacks of the shop and of the player: name, price, level, attack, defence, attack buff,
    // status (q burn, v poison, p paralysis), uses. Moves with defence or a buff act on the player.
    public static readonly (string nombre, int precio, int nivel, int ataque, int defensa, int aumentoAtaque, char estado, int maximo)[] ATAQUES =
    {
        ("Golpe", 10, 0, 15, 0, 0, ' ', 10),
        ("Patada", 10, 0, 20, 0, 0, ' ', 8),
        ("Escudo", 10, 0, 15, 20, 0, ' ', 5),
        ("Furia", 10, 0, 15, 0, 10, ' ', 5),
        ("Dardo venenoso", 15, 0, 15, 0, 0, 'v', 6),
        ("Bola de fuego", 20, 0, 25, 0, 0, 'q', 5),
        ("Rayo", 20, 1, 20, 0, 0, 'p', 5),
    };

    // Medicine: kit, burn, poison and paralysis cures.
    public static readonly (string nombre, int precio)[] MEDICINA =
    {
        ("Botiquin", 5), ("Crema para quemaduras", 5), ("Antidoto", 5), ("Antiparalisis", 5),
    };

    /// <summary>
    /// Registers seven scenes: the start scene, the menu, and levels "Nivel1" to "Nivel5". It must
    /// run before any scene is loaded by name.
    /// </summary>
    public static void registrar()
    {
        Juego.registrarEscena(INICIO, () => nuevo("loadingData", null).AddComponent<LoadingData>());
        Juego.registrarEscena(Niveles.MENU_NIVELES, menu);
        for (int n = 1; n <= 5; n++)
        {
            // A C# for loop shares one variable across iterations, and it ends at 6. Without this
            // copy, every level lambda would build level 6.
            int numero = n;
            Juego.registrarEscena(Niveles.NIVEL + n, () => nivel(numero));
        }
    }

    /// <summary>
    /// With no padre, SetParent(null) leaves the object at the root, where Juego.ver starts its
    /// listing. With activo false, the object starts hidden.
    /// </summary>
    static GameObject nuevo(string nombre, GameObject padre, bool activo = true)
    {
        GameObject go = new GameObject(nombre);
        go.transform.SetParent(padre?.transform);
        go.SetActive(activo);
        return go;
    }

    static GameObject texto(string nombre, GameObject padre, string texto)
    {
        GameObject go = nuevo(nombre, padre);
        go.AddComponent<Text>().text = texto;
        return go;
    }

    /// <summary>
    /// palabras is the typed command, nombre the object's name and texto its label. Juego.boton
    /// replaces any earlier button with the same words.
    /// </summary>
    static GameObject boton(string palabras, GameObject padre, string nombre, string texto, Action accion)
    {
        GameObject go = Escenas.texto(nombre, padre, texto);
        Juego.boton(palabras, go, accion);
        return go;
    }

    /// <summary>
    /// Each name becomes a child with an empty RawImage, so Juego.ver prints no bracket for it
    /// until a texture is set.
    /// </summary>
    static void digitos(GameObject padre, params string[] nombres)
    {
        foreach (string nombre in nombres)
            nuevo(nombre, padre).AddComponent<RawImage>();
    }

    /// <summary>
    /// Only the name is set; Juego.ver shows it in angle brackets.
    /// </summary>
    static Sprite sprite(string nombre)
    {
        return new Sprite { name = nombre };
    }

    static void menu()
    {
        GameObject canvas = nuevo("canvas", null);
        canvas.tag = Tags.CANVAS;
        CanvasTienda ct = canvas.AddComponent<CanvasTienda>();
        // Texture i is named i, so "0" to "9" name the digits shown by the coin indicator.
        ct.numero = Enumerable.Range(0, 10).Select(i => new Texture2D { name = i.ToString() }).ToArray();
        ct.btnEquipar = sprite("equipar");
        ct.btnDesequipar = sprite("desequipar");
        ct.sonidoOn = sprite("sonidoOn");
        ct.sonidoOff = sprite("sonidoOff");

        GameObject niveles = nuevo("niveles", canvas);
        for (int n = 1; n <= 5; n++)
        {
            // Level button n shows "Nivel n" and answers the command "nivel n". Its fondo,
            // estrellas and candado children stay active.
            GameObject b = texto("nivel" + n, niveles, "Nivel " + n);
            b.tag = Tags.BTN_NIVEL;
            BtnNivel btn = b.AddComponent<BtnNivel>();
            btn.nivel = n;
            nuevo("fondo", b);
            nuevo("estrellas", b);
            nuevo("candado", b);
            Juego.boton("nivel " + n, b, btn.cargarNivel);
        }

        boton("tienda", canvas, "btnTienda", "Tienda", ct.openTienda);
        ct.indicadorMonedas = nuevo("monedas", canvas);
        digitos(ct.indicadorMonedas, "centenas", "decenas", "unidades");
        ct.ad = texto("anuncio", canvas, "Ver anuncio +10");
        Juego.boton("anuncio", ct.ad, ct.ad.AddComponent<Ads>().showAd);
        ct.calificacion = boton("calificar", canvas, "calificar", "Calificar", ct.rateUs);
        ct.letreroRateUs = texto("letreroRateUs", canvas, "¿Te gusta el juego? ¡Califícalo!");
        // Juego.ejecutar refuses a button that is not active in the hierarchy, so "ok" answers "no
        // se muestra" while this sign is hidden.
        ct.letreroRateUs.SetActive(false);
        boton("ok", ct.letreroRateUs, "ok", "OK", ct.btnOkRateUs);
        ct.btnHelp = boton("ayuda", canvas, "ayuda", "Ayuda", ct.showHelp);
        ct.btnMusic = nuevo("musica", canvas);
        ct.btnMusic.AddComponent<Image>();
        Juego.boton("musica", ct.btnMusic, ct.music);
        ct.help = texto("help", canvas, "Compra y equipa ropa y ataques en la tienda, luego elige un nivel.");
        ct.help.SetActive(false);

        // Created inactive, so "ropa", "ataques", "medicina" and every product refuse to be
        // pressed until the shop is activated.
        ct.tienda = nuevo("tienda", canvas, false);
        boton("ropa", ct.tienda, "btnRopa", "Ropa", ct.openRopa);
        boton("ataques", ct.tienda, "btnAtaques", "Ataques", ct.openAtaques);
        boton("medicina", ct.tienda, "btnMedicina", "Medicina", ct.openMedicina);
        ct.menuRopa = nuevo("menuRopa", ct.tienda, false);
        ct.menuAtaques = nuevo("menuAtaques", ct.tienda, false);
        ct.menuMedicina = nuevo("menuMedicina", ct.tienda, false);

        // Children by index, as CanvasTienda reads them.
        ct.indicadores = nuevo("indicadores", ct.tienda, false);
        // Resulting indices: 0 veneno, 1 paralisis, 2 quemadura, 3–4 attack digits, 5 escudo, 6–7
        // defence digits, 8 marco, 9 comprar, 10 usar.
        nuevo("veneno", ct.indicadores);
        nuevo("paralisis", ct.indicadores);
        nuevo("quemadura", ct.indicadores);
        digitos(ct.indicadores, "ataque1", "ataque2");
        nuevo("escudo", ct.indicadores);
        digitos(ct.indicadores, "defensa1", "defensa2");
        nuevo("marco", ct.indicadores);
        GameObject comprar = texto("comprar", ct.indicadores, "Comprar");
        Juego.boton("comprar", comprar, comprar.AddComponent<BtnComprar>().realizarComprar);
        GameObject usar = nuevo("usar", ct.indicadores);
        usar.AddComponent<Image>();
        Juego.boton("usar", usar, usar.AddComponent<BtnUsar>().equiparArticulo);

        // A row's position in ROPA becomes the product's index, with tipo 1.
        for (int i = 0; i < ROPA.Length; i++)
        {
            Producto p = producto(ct.menuRopa, ct, 1, i, ROPA[i].nombre, ROPA[i].precio, ROPA[i].nivel);
            p.ataque = ROPA[i].ataque;
            p.defensa = ROPA[i].defensa;
        }
        for (int i = 0; i < ATAQUES.Length; i++)
        {
            Producto p = producto(ct.menuAtaques, ct, 2, i, ATAQUES[i].nombre, ATAQUES[i].precio, ATAQUES[i].nivel);
            p.ataque = ATAQUES[i].ataque;
            p.defensa = ATAQUES[i].defensa;
            // The status char sets at most one flag; ' ' sets none. For example, Rayo's 'p' sets
            // only paralisis.
            p.quemadura = ATAQUES[i].estado == 'q';
            p.envenenamiento = ATAQUES[i].estado == 'v';
            p.paralisis = ATAQUES[i].estado == 'p';
        }
        for (int i = 0; i < MEDICINA.Length; i++)
        {
            // Flags follow MEDICINA's order (0 kit, 1 burn, 2 poison, 3 paralysis), so reordering
            // that table would mismatch names and cures.
            Producto p = producto(ct.menuMedicina, ct, 3, i, MEDICINA[i].nombre, MEDICINA[i].precio, 0);
            p.salud = i == 0;
            p.quemadura = i == 1;
            p.envenenamiento = i == 2;
            p.paralisis = i == 3;
            // Added after producto's three markers, these digits land at children 3 and 4, where
            // Producto expects medicine stock.
            digitos(p.gameObject, "decenas", "unidades");
        }

        GameObject audio = nuevo("musicaFondo", null);
        audio.tag = Tags.MUSICA;
        audio.AddComponent<AudioSource>();
    }

    /// <summary>
    /// The label joins name and price, e.g. "Casco de cuero $10". The three markers are created
    /// hidden in the order Producto.marcar indexes them. Any tipo other than 1 or 2 gets the
    /// medicine handler. The command is "producto " plus the name, e.g. "producto Golpe".
    /// </summary>
    static Producto producto(GameObject menu, CanvasTienda ct, int tipo, int index, string nombre, int precio, int nivel)
    {
        GameObject go = texto(nombre, menu, nombre + " $" + precio);
        go.tag = Tags.ARTICULO;
        Producto p = go.AddComponent<Producto>();
        p.tipoProducto = tipo;
        p.index = index;
        p.nombre = nombre;
        p.precio = precio;
        p.nivel = nivel;
        nuevo("noDisponible", go, false);
        nuevo("comprado", go, false);
        nuevo("equipado", go, false);
        Action<GameObject> indicar = tipo == 1 ? ct.indicadoresRopa : tipo == 2 ? ct.indicadoresAtaque : ct.indicadoresMedicina;
        // The lambda captures go, so the pressed product passes itself to the handler.
        Juego.boton("producto " + nombre, go, () => indicar(go));
        return p;
    }

    static void nivel(int n)
    {
        GameObject canvas = nuevo("canvas", null);
        canvas.tag = Tags.CANVAS;
        CanvasNivel cn = canvas.AddComponent<CanvasNivel>();
        cn.nombrePlayer = texto("nombrePlayer", canvas, "");
        cn.nombreEnemigo = texto("nombreEnemigo", canvas, "");
        cn.monedas = nuevo("monedas", canvas);
        // Both monedas and notificaciones hold a single "texto" child for their message.
        texto("texto", cn.monedas, "");
        cn.notificaciones = nuevo("notificaciones", canvas);
        texto("texto", cn.notificaciones, "");

        GameObject opciones = nuevo("opciones", canvas);
        boton("ataques", opciones, "btnAtaques", "Ataques", () => cn.menuAtaques(true));
        boton("inventario", opciones, "btnInventario", "Inventario", cn.menuInventario);
        cn.menuAtaquesOpciones = nuevo("menuAtaques", canvas, false);
        // Commands "ataque 1" to "ataque 4" call cn.ataque with 1 to 4; index is copied so each
        // lambda keeps its own number.
        for (int i = 1; i <= 4; i++)
        {
            int index = i;
            GameObject b = nuevo("ataque" + i, cn.menuAtaquesOpciones);
            texto("texto", b, "");
            Juego.boton("ataque " + i, b, () => cn.ataque(index));
        }
        // In the order crearBotonesInventario fills them: kit, poison, burn, paralysis.
        cn.menuInventarioOpciones = nuevo("menuInventario", canvas, false);
        string[] items = { "botiquin", "antidoto", "crema", "antiparalisis" };
        int[] ordenes = { 1, 3, 2, 4 };
        for (int i = 0; i < 4; i++)
        {
            // Mapping traced: "item 1" botiquin → 1, "item 2" antidoto → 3, "item 3" crema → 2,
            // "item 4" antiparalisis → 4.
            int opc = ordenes[i];
            GameObject b = nuevo(items[i], cn.menuInventarioOpciones);
            texto("texto", b, "");
            Juego.boton("item " + (i + 1), b, () => cn.inventario(opc));
        }
        cn.btnPausa = boton("pausa", canvas, "btnPausa", "Pausa", () => cn.menuPausa(true));
        cn.menuPausaOpciones = nuevo("menuPausa", canvas, false);
        boton("seguir", cn.menuPausaOpciones, "seguir", "Seguir", () => cn.menuPausa(false));
        boton("reiniciar", cn.menuPausaOpciones, "reiniciar", "Reiniciar", cn.reiniciar);
        boton("menu", cn.menuPausaOpciones, "menu", "Menú", cn.menu);
        // A hidden root object, also handed to the enemy below so both share it.
        cn.aplicarCura = nuevo("cura", null, false);

        GameObject jugador = nuevo("player", null);
        jugador.tag = Tags.PLAYER;
        Player player = jugador.AddComponent<Player>();
        // Called before any other child is added, so the bar is child 0 and efectos child 1, as
        // Player reads them.
        barra(jugador);
        // Every table attack is given; Player.Awake keeps only those the save lists. forEnemigo
        // holds only when defence and buff are both 0. So Golpe, Patada, Dardo venenoso, Bola de
        // fuego and Rayo go to the enemy, while Escudo and Furia act on the player.
        player.ataques = ATAQUES.Select(a => ataque(jugador, a.nombre, a.ataque, a.aumentoAtaque, a.defensa, a.defensa == 0 && a.aumentoAtaque == 0, a.estado, a.maximo)).ToArray();
        foreach (var r in ROPA)
        {
            // Clothing pieces follow the attacks as tipo 1 Producto children. Player.Awake
            // activates only those the save marks equipped and sums their attack.
            Producto pieza = nuevo(r.nombre, jugador).AddComponent<Producto>();
            pieza.tipoProducto = 1;
            pieza.nombre = r.nombre;
            pieza.ataque = r.ataque;
            pieza.defensa = r.defensa;
        }

        // Stronger with each level.
        GameObject go = nuevo("enemigo", null);
        Enemigo enemigo = go.AddComponent<Enemigo>();
        barra(go);
        // Garra and Mordisco hit the player, and Mordisco may poison; Caparazon has defence 10, so
        // it is a defence move on the enemy itself.
        enemigo.ataques = new[]
        {
            ataque(go, "Garra", 10, 0, 0, true, ' ', 30),
            ataque(go, "Mordisco", 12, 0, 0, true, 'v', 10),
            ataque(go, "Caparazon", 0, 0, 10, false, ' ', 10),
        };
        enemigo.salud = 100;
        enemigo.saludBase = 100;
        // Level 1 gives 1.1 and level 5 gives 0.7.
        enemigo.factorDano = 1.2f - 0.1f * n;
        // Integer division keeps these whole. Level 1 gives 0 for every extra and item. Level 5
        // gives attack +8, defence +4, 4 kits, 1 large kit and 2 of each cure.
        enemigo.aumentoAtaqueNivel = 2 * (n - 1);
        enemigo.aumentoDefensaNivel = n - 1;
        enemigo.botiquines = n - 1;
        enemigo.botiquinesGrandes = n / 3;
        enemigo.antiQuemaduras = n / 2;
        enemigo.antiEnvenenamiento = n / 2;
        enemigo.antiParalizado = n / 2;
        // Enemy behaviour flags switch on from level 3 and level 4 respectively.
        enemigo.tipoAtaque = n >= 3;
        enemigo.prioridadCurarse = n >= 4;
        enemigo.aplicarCura = cn.aplicarCura;

        GameObject nivel = nuevo("nivel", null);
        nivel.tag = Tags.NIVEL;
        // Nivel receives the enemy and the button panel, so it can hide the panel off-turn and
        // check both fighters' health.
        Nivel componente = nivel.AddComponent<Nivel>();
        componente.enemigo = go;
        componente.opciones = opciones;
    }

    // A fighter's health bar (child 0, its fill child 0) and place of effects (child 1).
    static void barra(GameObject luchador)
    {
        nuevo("salud", nuevo("barra", luchador));
        nuevo("efectos", luchador);
    }

    /// <summary>
    /// The move starts hidden and with full uses (cantidad equals maximo, e.g. 5 for Bola de
    /// fuego). porcentaje 3 leaves Player one marked slot in three, giving a status move a
    /// one-in-three chance of landing its effect.
    /// </summary>
    static GameObject ataque(GameObject luchador, string nombre, int dano, int aumentoAtaque, int aumentoDefensa, bool forEnemigo, char estado, int maximo)
    {
        GameObject go = nuevo(nombre, luchador, false);
        Ataque a = go.AddComponent<Ataque>();
        a.nombre = nombre;
        a.dano = dano;
        a.aumentoAtaque = aumentoAtaque;
        a.aumentoDefensa = aumentoDefensa;
        a.forEnemigo = forEnemigo;
        a.quemar = estado == 'q';
        a.envenenar = estado == 'v';
        a.paralisar = estado == 'p';
        a.porcentaje = 3;
        a.cantidad = maximo;
        a.maximo = maximo;
        return go;
    }
}
