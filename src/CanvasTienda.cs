/*
 * Drives a Unity store and main-menu canvas. It reads saved progress from LoadingData.data to draw
 * the coin counter, unlock level buttons, and mark each store article as locked, buyable, bought
 * or equipped. Start caches the music object and runs the coin, attack-count, clothing and level
 * checks once. The open handlers swap sub-menus and then re-scan articles, and the indicadores
 * methods fill one shared detail panel whose children are addressed by fixed index. Digits are
 * drawn by indexing the numero textures with single decimal digits, and Update re-applies the
 * music flag and the rating state every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The bool and int fields cache state derived from LoadingData.data and are only as current as the
/// last call to the validar or inicializar method that sets them.
/// </summary>
public class CanvasTienda : MonoBehaviour
{
    public GameObject tienda;
    public GameObject menuRopa;
    public GameObject menuAtaques;
    public GameObject menuMedicina;
    /// <summary>
    /// Digit textures indexed by digit value, so numero needs at least ten entries for any digit 0
    /// to 9 to be drawn; for example, a stat of 7 reads numero[7].
    /// </summary>
    public Texture2D[] numero;
    /// <summary>
    /// Shared detail panel addressed by child index. As the methods use it, children 0 to 2 are
    /// effect icons, 3 and 4 are attack digits, 6 and 7 are defense digits, 9 holds BtnComprar and
    /// 10 holds BtnUsar, so reordering its children breaks every indicadores method.
    /// </summary>
    public GameObject indicadores;
    /// <summary>
    /// Its three RawImage children show the hundreds, tens and units digits of the coin count.
    /// </summary>
    public GameObject indicadorMonedas;
    public GameObject ad;
    public GameObject calificacion;
    public GameObject letreroRateUs;
    public GameObject btnHelp;
    public GameObject btnMusic;
    public GameObject help;

    /// <summary>
    /// True while the store is closed; openTienda flips it on each call.
    /// </summary>
    private bool banderaTienda = true;
    private bool banderaAyuda = true;

    /// <summary>
    /// Number of saved attacks read by inicializarAtaques; indicadoresAtaque compares it with 4.
    /// </summary>
    private int contadorAtaques;
    public Sprite btnDesequipar;
    public Sprite btnEquipar;
    /// <summary>
    /// Per-category flags that are true when some saved clothing item of that category is equipped;
    /// validarRopa sets them and ropaEquipada reads them.
    /// </summary>
    private bool barba;
    private bool camisa;
    private bool pantalon;
    private bool casco;
    public Sprite sonidoOn;
    public Sprite sonidoOff;
    /// <summary>
    /// Found by tag in Start; Update reads its AudioSource every frame.
    /// </summary>
    private GameObject objMusica;


    // Use this for initialization
    void Start()
    {
        // Cached first so that Update, which Unity calls only after Start, finds the music object.
        objMusica = GameObject.FindGameObjectWithTag(Tags.MUSICA);
        monedas();
        inicializarAtaques();
        validarRopa();
        validarBtnNiveles();
        // The rating prompt is only touched from saved level 5 on, and below that it keeps its
        // scene state; a saved rateUs of 1 hides it, any other value shows it.
        if (LoadingData.data.nivel >= 5)
        {
            if(LoadingData.data.rateUs == 1)
            {
                letreroRateUs.SetActive(false);
            }
            else
            {
                letreroRateUs.SetActive(true);
            }
            
        }
    }

    public void btnOkRateUs()
    {
        letreroRateUs.SetActive(false);
    }

    public void validarBtnNiveles()
    {
        // FindGameObjectsWithTag returns only active objects, so level buttons under an inactive
        // parent are not updated by this call.
        GameObject[] botones = GameObject.FindGameObjectsWithTag(Tags.BTN_NIVEL);
        int nivel;
        foreach (GameObject articulo in botones)
        {
            nivel = articulo.GetComponent<BtnNivel>().nivel;
            // A button unlocks once the saved level reaches its own level: saved level 3 unlocks
            // buttons 1 to 3 and locks button 4. Child 2 is active exactly while the button is
            // locked.
            if (LoadingData.data.nivel >= nivel)
            {
                articulo.GetComponent<BtnNivel>().bloqueado = false;
                articulo.transform.GetChild(2).gameObject.SetActive(false);
            }
            else
            {
                articulo.GetComponent<BtnNivel>().bloqueado = true;
                articulo.transform.GetChild(2).gameObject.SetActive(true);
            }
        }
    }

    public void validarRopa()
    {
        // The flags are reset first because the loop only ever sets them to true, so an item
        // unequipped since the last call would otherwise keep its flag.
        barba = false;
        camisa = false;
        pantalon = false;
        casco = false;
        // Matching is by substring of the item name, so a name containing two category constants
        // sets both flags.
        foreach (ArticuloComprado prenda in LoadingData.data.ropaComprada)
        {
            if (prenda.nombre.IndexOf(Constantes.PANTALON) != -1 && prenda.equipado == true)
            {
                pantalon = true;
            }
            if (prenda.nombre.IndexOf(Constantes.CASCO) != -1 && prenda.equipado == true)
            {
                casco = true;
            }
            if (prenda.nombre.IndexOf(Constantes.CAMISA) != -1 && prenda.equipado == true)
            {
                camisa = true;
            }
            if (prenda.nombre.IndexOf(Constantes.BARBA) != -1 && prenda.equipado == true)
            {
                barba = true;
            }
        }
    }

    /// <summary>
    /// Returns the flag of the first category constant found in the name, checked in the order
    /// PANTALON, CASCO, CAMISA, BARBA; a name matching none returns false.
    /// </summary>
    public bool ropaEquipada(string nombre)
    {
        if (nombre.IndexOf(Constantes.PANTALON) != -1)
        {
            return pantalon;
        }
        if (nombre.IndexOf(Constantes.CASCO) != -1)
        {
            return casco;
        }
        if (nombre.IndexOf(Constantes.CAMISA) != -1)
        {
            return camisa;
        }
        if (nombre.IndexOf(Constantes.BARBA) != -1)
        {
            return barba;
        }
        return false;
    }

    public void inicializarAtaques()
    {
        // Counts saved attacks once; after that list changes, call this again so that
        // indicadoresAtaque sees the new count.
        contadorAtaques = LoadingData.data.ataques.Count();
    }

    /// <summary>
    /// Fills the shared panel for a clothing article from its Producto: effect icons, buy and use
    /// buttons, then the two-digit attack and defense stats.
    /// </summary>
    public void indicadoresRopa(GameObject producto)
    {
        indicadores.SetActive(true);
        // The stat children 3 to 8 show again after indicadoresMedicina hid them.
        for (int i = 3; i <= 8; i++)
        {
            indicadores.transform.GetChild(i).gameObject.SetActive(true);
        }

        int ataque = producto.GetComponent<Producto>().ataque;
        int defensa = producto.GetComponent<Producto>().defensa;
        bool envenenamiento = producto.GetComponent<Producto>().envenenamiento;
        bool paralisis = producto.GetComponent<Producto>().paralisis;
        bool quemadura = producto.GetComponent<Producto>().quemadura;

        //Validacion de envenenamiento
        if (envenenamiento == false)
        {
            indicadores.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            indicadores.transform.GetChild(0).gameObject.SetActive(true);
        }
        //Validacion de paralisis
        if (paralisis == false)
        {
            indicadores.transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            indicadores.transform.GetChild(1).gameObject.SetActive(true);
        }
        //Validacion de quemadura
        if (quemadura == false)
        {
            indicadores.transform.GetChild(2).gameObject.SetActive(false);
        }
        else
        {
            indicadores.transform.GetChild(2).gameObject.SetActive(true);
        }
        //validacion de boton de compra
        if (producto.GetComponent<Producto>().sePuedeComprar)
        {
            indicadores.transform.GetChild(9).gameObject.SetActive(true);
            indicadores.transform.GetChild(9).GetComponent<BtnComprar>().productoCompra = producto;
        }
        else
        {
            indicadores.transform.GetChild(9).gameObject.SetActive(false);
        }
        //validacion de boton de equipar
        if (producto.GetComponent<Producto>().comprado)
        {
            // The use button is hidden when another item of the same category is equipped and this
            // one is not, so only one item per category can be equipped from here. An equipped
            // item also matches its own category flag, but it takes the else branch and shows the
            // unequip sprite.
            if(ropaEquipada(producto.GetComponent<Producto>().nombre)==true && producto.GetComponent<Producto>().equipado==false)
            {
                indicadores.transform.GetChild(10).gameObject.SetActive(false);
            }
            else
            {
                if (producto.GetComponent<Producto>().equipado)
                {
                    indicadores.transform.GetChild(10).gameObject.GetComponent<Image>().sprite = btnDesequipar;
                }
                else
                {
                    indicadores.transform.GetChild(10).gameObject.GetComponent<Image>().sprite = btnEquipar;
                }
                indicadores.transform.GetChild(10).gameObject.SetActive(true);
                indicadores.transform.GetChild(10).GetComponent<BtnUsar>().productoEquipar = producto;
                indicadores.transform.GetChild(10).GetComponent<BtnUsar>().equipado = producto.GetComponent<Producto>().equipado;
            }
        }
        else
        {
            indicadores.transform.GetChild(10).gameObject.SetActive(false);
        }

        //validacion de defensa
        switch (defensa)
        {
            case 5:
                {
                    indicadores.transform.GetChild(6).GetComponent<RawImage>().texture = numero[0];
                    indicadores.transform.GetChild(7).GetComponent<RawImage>().texture = numero[5];
                    break;
                }
            case 7:
                {
                    indicadores.transform.GetChild(6).GetComponent<RawImage>().texture = numero[0];
                    indicadores.transform.GetChild(7).GetComponent<RawImage>().texture = numero[7];
                    break;
                }
            case 10:
                {
                    indicadores.transform.GetChild(6).GetComponent<RawImage>().texture = numero[1];
                    indicadores.transform.GetChild(7).GetComponent<RawImage>().texture = numero[0];
                    break;
                }
            case 0:
                {
                    indicadores.transform.GetChild(6).GetComponent<RawImage>().texture = numero[0];
                    indicadores.transform.GetChild(7).GetComponent<RawImage>().texture = numero[0];
                    break;
                }
        }
        //validacion de ataque
        switch (ataque)
        {
            case 5:
                {
                    indicadores.transform.GetChild(3).GetComponent<RawImage>().texture = numero[0];
                    indicadores.transform.GetChild(4).GetComponent<RawImage>().texture = numero[5];
                    break;
                }
            case 7:
                {
                    indicadores.transform.GetChild(3).GetComponent<RawImage>().texture = numero[0];
                    indicadores.transform.GetChild(4).GetComponent<RawImage>().texture = numero[7];
                    break;
                }
            case 10:
                {
                    indicadores.transform.GetChild(3).GetComponent<RawImage>().texture = numero[1];
                    indicadores.transform.GetChild(4).GetComponent<RawImage>().texture = numero[0];
                    break;
                }
            case 0:
                {
                    indicadores.transform.GetChild(3).GetComponent<RawImage>().texture = numero[0];
                    indicadores.transform.GetChild(4).GetComponent<RawImage>().texture = numero[0];
                    break;
                }
        }
    }

    /// <summary>
    /// Shows a medicine article. It hides all stat children 0 to 8, then decides both buttons from
    /// the saved stock of that medicine type.
    /// </summary>
    public void indicadoresMedicina(GameObject producto)
    {
        indicadores.SetActive(true);

        indicadores.transform.GetChild(0).gameObject.SetActive(false);
        indicadores.transform.GetChild(1).gameObject.SetActive(false);
        indicadores.transform.GetChild(2).gameObject.SetActive(false);
        indicadores.transform.GetChild(3).gameObject.SetActive(false);
        indicadores.transform.GetChild(4).gameObject.SetActive(false);
        indicadores.transform.GetChild(5).gameObject.SetActive(false);
        indicadores.transform.GetChild(6).gameObject.SetActive(false);
        indicadores.transform.GetChild(7).gameObject.SetActive(false);
        indicadores.transform.GetChild(8).gameObject.SetActive(false);
        
        // Stock stays 0 for an article with none of the four flags. If several flags are set, the
        // last matching check wins, in the order salud, quemadura, envenenamiento, paralisis.
        int existencia=0;
        if(producto.GetComponent<Producto>().salud==true)
        {
            existencia = LoadingData.data.botiquines;
        }
        if (producto.GetComponent<Producto>().quemadura == true)
        {
            existencia = LoadingData.data.antiQuemaduras;
        }
        if (producto.GetComponent<Producto>().envenenamiento == true)
        {
            existencia = LoadingData.data.antiEnvenenamiento;
        }
        if (producto.GetComponent<Producto>().paralisis == true)
        {
            existencia = LoadingData.data.antiParalizado;
        }
        //validacion de boton de equipar
        if (existencia >= 1)
        {
            indicadores.transform.GetChild(10).gameObject.GetComponent<Image>().sprite = btnEquipar;
            indicadores.transform.GetChild(10).gameObject.SetActive(true);
            indicadores.transform.GetChild(10).GetComponent<BtnUsar>().productoEquipar = producto;
            indicadores.transform.GetChild(10).GetComponent<BtnUsar>().equipado = producto.GetComponent<Producto>().equipado;
        }
        else
        {
            indicadores.transform.GetChild(10).gameObject.SetActive(false);
        }

        //validacion de boton de compra
        if (producto.GetComponent<Producto>().precio <= LoadingData.data.numeroMonedas && existencia < 99)
        {
            indicadores.transform.GetChild(9).gameObject.SetActive(true);
            indicadores.transform.GetChild(9).GetComponent<BtnComprar>().productoCompra = producto;
        }
        else
        {
            indicadores.transform.GetChild(9).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same panel flow as indicadoresRopa, except that equipping is limited by the count of saved
    /// attacks rather than by clothing category.
    /// </summary>
    public void indicadoresAtaque(GameObject producto)
    {
        indicadores.SetActive(true);
        for (int i = 3; i <= 8; i++)
        {
            indicadores.transform.GetChild(i).gameObject.SetActive(true);
        }

        int ataque = producto.GetComponent<Producto>().ataque;
        int defensa = producto.GetComponent<Producto>().defensa;
        bool envenenamiento = producto.GetComponent<Producto>().envenenamiento;
        bool paralisis = producto.GetComponent<Producto>().paralisis;
        bool quemadura = producto.GetComponent<Producto>().quemadura;
        //Validacion de envenenamiento
        if (envenenamiento == false)
        {
            indicadores.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            indicadores.transform.GetChild(0).gameObject.SetActive(true);
        }
        //Validacion de paralisis
        if (paralisis == false)
        {
            indicadores.transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            indicadores.transform.GetChild(1).gameObject.SetActive(true);
        }
        //Validacion de quemadura
        if (quemadura == false)
        {
            indicadores.transform.GetChild(2).gameObject.SetActive(false);
        }
        else
        {
            indicadores.transform.GetChild(2).gameObject.SetActive(true);
        }
        //validacion de deboton de compra
        if (producto.GetComponent<Producto>().sePuedeComprar)
        {
            indicadores.transform.GetChild(9).gameObject.SetActive(true);
            indicadores.transform.GetChild(9).GetComponent<BtnComprar>().productoCompra = producto;
        }
        else
        {
            indicadores.transform.GetChild(9).gameObject.SetActive(false);
        }
        
        //Validacion de boton de equipar
        if (producto.GetComponent<Producto>().comprado)
        {
            // An equipped attack always shows the unequip sprite. An unequipped one can be
            // equipped only while contadorAtaques is below 4, so at 4 the use button is hidden.
            if (producto.GetComponent<Producto>().equipado)
            {
                indicadores.transform.GetChild(10).gameObject.SetActive(true);
                indicadores.transform.GetChild(10).gameObject.GetComponent<Image>().sprite = btnDesequipar;
            }
            else
            {
                if(contadorAtaques >= 4)
                {
                    indicadores.transform.GetChild(10).gameObject.SetActive(false);
                }
                else
                {
                    indicadores.transform.GetChild(10).gameObject.SetActive(true);
                    indicadores.transform.GetChild(10).gameObject.GetComponent<Image>().sprite = btnEquipar;
                }
                
            }
            // These references are set for every bought attack, including one whose use button was
            // just hidden.
            indicadores.transform.GetChild(10).GetComponent<BtnUsar>().productoEquipar = producto;
            indicadores.transform.GetChild(10).GetComponent<BtnUsar>().equipado = producto.GetComponent<Producto>().equipado;
        }
        else
        {
            indicadores.transform.GetChild(10).gameObject.SetActive(false);
        }

        //validacion de defensa
        switch (defensa)
        {
            case 0:
                {
                    indicadores.transform.GetChild(6).GetComponent<RawImage>().texture = numero[0];
                    indicadores.transform.GetChild(7).GetComponent<RawImage>().texture = numero[0];
                    break;
                }
            case 20:
                {
                    indicadores.transform.GetChild(6).GetComponent<RawImage>().texture = numero[2];
                    indicadores.transform.GetChild(7).GetComponent<RawImage>().texture = numero[0];
                    break;
                }
        }
        //validacion de ataque
        switch (ataque)
        {
            case 20:
                {
                    indicadores.transform.GetChild(3).GetComponent<RawImage>().texture = numero[2];
                    indicadores.transform.GetChild(4).GetComponent<RawImage>().texture = numero[0];
                    break;
                }
            case 25:
                {
                    indicadores.transform.GetChild(3).GetComponent<RawImage>().texture = numero[2];
                    indicadores.transform.GetChild(4).GetComponent<RawImage>().texture = numero[5];
                    break;
                }
            case 15:
                {
                    indicadores.transform.GetChild(3).GetComponent<RawImage>().texture = numero[1];
                    indicadores.transform.GetChild(4).GetComponent<RawImage>().texture = numero[5];
                    break;
                }
        }
    }

    /// <summary>
    /// Draws the coin count over three digit slots from its decimal string: 7 becomes 0,0,7 and 42
    /// becomes 0,4,2. With four or more digits only the first three are shown, so 1234 shows 1,2,3.
    /// </summary>
    public void monedas()
    {
        // Each digit character is parsed back to an int to index numero.
        string monedas = LoadingData.data.numeroMonedas.ToString();

        if (monedas.Length == 1)
        {
            indicadorMonedas.transform.GetChild(0).GetComponent<RawImage>().texture = numero[0];
            indicadorMonedas.transform.GetChild(1).GetComponent<RawImage>().texture = numero[0];
            indicadorMonedas.transform.GetChild(2).GetComponent<RawImage>().texture = numero[int.Parse(monedas[0].ToString())];
        }
        else if (monedas.Length == 2)
        {
            indicadorMonedas.transform.GetChild(0).GetComponent<RawImage>().texture = numero[0];
            indicadorMonedas.transform.GetChild(1).GetComponent<RawImage>().texture = numero[int.Parse(monedas[0].ToString())];
            indicadorMonedas.transform.GetChild(2).GetComponent<RawImage>().texture = numero[int.Parse(monedas[1].ToString())];
        }
        else
        {
            indicadorMonedas.transform.GetChild(0).GetComponent<RawImage>().texture = numero[int.Parse(monedas[0].ToString())];
            indicadorMonedas.transform.GetChild(1).GetComponent<RawImage>().texture = numero[int.Parse(monedas[1].ToString())];
            indicadorMonedas.transform.GetChild(2).GetComponent<RawImage>().texture = numero[int.Parse(monedas[2].ToString())];
        }
    }

    // Update is called once per frame
    void Update() {
        // Checked every frame because openTienda re-activates the rating object when the store
        // closes; when rateUs is already 1, this hides it again on the next frame.
        if(LoadingData.data.rateUs == 1)
        {
            calificacion.SetActive(false);
        }
        // Applies the static Constantes.MUSICA flag that music() toggles. Playback restarts only
        // if stopped, and the button shows sonidoOff while music is on and sonidoOn while it is
        // off.
        if (Constantes.MUSICA == true)
        {
            if (objMusica.GetComponent<AudioSource>().isPlaying == false)
            {
                objMusica.GetComponent<AudioSource>().Play();
            }
            btnMusic.GetComponent<Image>().sprite = sonidoOff;
        }
        else
        {
            objMusica.GetComponent<AudioSource>().Pause();
            btnMusic.GetComponent<Image>().sprite = sonidoOn;
        }
    }

    /// <summary>
    /// Toggles between the store and the main menu on each call. Opening hides the help, music,
    /// rating and ad objects and resets banderaAyuda to match the hidden help. Closing also hides
    /// the detail panel and all three sub-menus, so the store opens with none of them showing next
    /// time.
    /// </summary>
    public void openTienda()
    {
        if (banderaTienda == true)
        {
            calificacion.SetActive(false);
            btnHelp.SetActive(false);
            btnMusic.SetActive(false);
            help.SetActive(false);
            banderaAyuda = true;
            ad.SetActive(false);
            banderaTienda = false;
            tienda.SetActive(true);
        }
        else
        {
            indicadores.SetActive(false);
            btnHelp.SetActive(true);
            btnMusic.SetActive(true);
            help.SetActive(false);
            menuRopa.SetActive(false);
            menuAtaques.SetActive(false);
            menuMedicina.SetActive(false);
            calificacion.SetActive(true);
            ad.SetActive(true);
            banderaTienda = true;
            tienda.SetActive(false);
        }
    }

    /// <summary>
    /// Each open method hides the detail panel and shows only its sub-menu before scanning. The
    /// sub-menu must be active first because the scan finds articles by tag, and inactive objects
    /// are not returned.
    /// </summary>
    public void openRopa()
    {
        indicadores.SetActive(false);
        menuRopa.SetActive(true);
        menuAtaques.SetActive(false);
        menuMedicina.SetActive(false);
        activarProductos(LoadingData.data.ropaComprada);
    }
    public void openAtaques()
    {
        indicadores.SetActive(false);
        menuRopa.SetActive(false);
        menuAtaques.SetActive(true);
        menuMedicina.SetActive(false);
        activarProductos(LoadingData.data.ataquesComprados);
    }
    public void openMedicina()
    {
        indicadores.SetActive(false);
        menuRopa.SetActive(false);
        menuAtaques.SetActive(false);
        menuMedicina.SetActive(true);
        activarMedicina();
    }

    /// <summary>
    /// Writes the stock of each tagged article as two digits: 5 gives numero[0] and numero[5], and
    /// 12 gives numero[1] and numero[2]. Stocks of three or more digits leave the digits as they
    /// were.
    /// </summary>
    public void activarMedicina()
    {
        GameObject[] productos = GameObject.FindGameObjectsWithTag(Tags.ARTICULO);
        string existencia = string.Empty;
        foreach (GameObject articulo in productos)
        {
            // As in indicadoresMedicina, a later matching flag overrides an earlier one.
            if(articulo.GetComponent<Producto>().salud==true)
            {
                existencia = LoadingData.data.botiquines.ToString();
            }
            if (articulo.GetComponent<Producto>().quemadura == true)
            {
                existencia = LoadingData.data.antiQuemaduras.ToString();
            }
            if (articulo.GetComponent<Producto>().envenenamiento == true)
            {
                existencia = LoadingData.data.antiEnvenenamiento.ToString();
            }
            if (articulo.GetComponent<Producto>().paralisis == true)
            {
                existencia = LoadingData.data.antiParalizado.ToString();
            }
            if (existencia.Length == 1)
            {
                articulo.transform.GetChild(3).GetComponent<RawImage>().texture = numero[0];
                articulo.transform.GetChild(4).GetComponent<RawImage>().texture = numero[int.Parse(existencia[0].ToString())];
            }
            else if(existencia.Length == 2)
            {
                articulo.transform.GetChild(3).GetComponent<RawImage>().texture = numero[int.Parse(existencia[0].ToString())];
                articulo.transform.GetChild(4).GetComponent<RawImage>().texture = numero[int.Parse(existencia[1].ToString())];
            }
        }
    }
    /// <summary>
    /// Puts each tagged article into one of five states and calls the matching Producto display
    /// method: locked by level, equipped, bought, buyable, or unaffordable.
    /// </summary>
    public void activarProductos(List<ArticuloComprado> comprados)
    {
        GameObject[] productos = GameObject.FindGameObjectsWithTag(Tags.ARTICULO);
        bool sinCompra = true;
        foreach (GameObject articulo in productos)
        {
            // Reset for each article so that a match found for the previous article does not carry
            // over.
            sinCompra = true;
            // Articles whose level is at or above the saved level are locked: an article of level
            // 3 is locked at saved level 3 and open at level 4. Locked articles skip the purchase
            // lookup.
            if (articulo.GetComponent<Producto>().nivel >= LoadingData.data.nivel)
            {
                articulo.GetComponent<Producto>().noDisponible = true;
                articulo.GetComponent<Producto>().comprado = false;
                articulo.GetComponent<Producto>().equipado = false;
                articulo.GetComponent<Producto>().sePuedeComprar = false;
                articulo.GetComponent<Producto>().productoND();
                continue;
            }
            foreach (ArticuloComprado compra in comprados)
            {
                // Purchases are matched by index and the first match decides; its equipped flag
                // chooses between the equipped and the merely bought state.
                if (compra.index == articulo.GetComponent<Producto>().index)
                {
                    if (compra.equipado == true)
                    {
                        articulo.GetComponent<Producto>().noDisponible = false;
                        articulo.GetComponent<Producto>().comprado = true;
                        articulo.GetComponent<Producto>().equipado = true;
                        articulo.GetComponent<Producto>().sePuedeComprar = false;
                        articulo.GetComponent<Producto>().productoEquipado();
                        sinCompra = false;
                        break;
                    }
                        articulo.GetComponent<Producto>().noDisponible = false;
                        articulo.GetComponent<Producto>().comprado = true;
                        articulo.GetComponent<Producto>().equipado = false;
                        articulo.GetComponent<Producto>().sePuedeComprar = false;
                        articulo.GetComponent<Producto>().productoComprado();
                        sinCompra = false;
                        break;
                }
            }
            // An unbought article is buyable when its price does not exceed the saved coins: price
            // 30 with 30 coins is buyable, and with 29 coins it is shown as unavailable.
            if (sinCompra)
            {
                if (articulo.GetComponent<Producto>().precio <= LoadingData.data.numeroMonedas)
                {
                    articulo.GetComponent<Producto>().noDisponible = false;
                    articulo.GetComponent<Producto>().comprado = false;
                    articulo.GetComponent<Producto>().equipado = false;
                    articulo.GetComponent<Producto>().sePuedeComprar = true;
                    articulo.GetComponent<Producto>().productoDisponible();
                }
                else
                {
                    articulo.GetComponent<Producto>().noDisponible = true;
                    articulo.GetComponent<Producto>().comprado = false;
                    articulo.GetComponent<Producto>().equipado = false;
                    articulo.GetComponent<Producto>().sePuedeComprar = false;
                    articulo.GetComponent<Producto>().productoND();
                }
            }
        }
    }

    /// <summary>
    /// The rated flag is saved before the store page opens, so the prompt stays hidden on later
    /// runs even if the app is left at this point.
    /// </summary>
    public void rateUs()
    {
        LoadingData.data.rateUs = 1;
        LoadingData.Save();
        Application.OpenURL("market://details?id=com.lanmeLio.AncientFights");
    }

    /// <summary>
    /// Only flips the static flag; Update applies the change on the next frame.
    /// </summary>
    public void music()
    {
        if (Constantes.MUSICA == true)
        {
            Constantes.MUSICA = false;
        }
        else
        {
            Constantes.MUSICA = true;
        }
    }

    /// <summary>
    /// Each call toggles the help object, and openTienda resets it to hidden when the store opens.
    /// </summary>
    public void showHelp()
    {
        // banderaAyuda true means help is hidden.
        if (banderaAyuda == true)
        {
            banderaAyuda = false;
            help.SetActive(true);
        }
        else
        {
            banderaAyuda = true;
            help.SetActive(false);
        }
    }
}
