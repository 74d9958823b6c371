/*
 * Runs one enemy in a turn-based fight. On each turn, accion first lets validaDano spend the turn
 * on clearing paralysis, poison or burns, or on healing. Only when that returns false does
 * validarAtaqueDefensa choose a defensive move or an attack. Moves flagged forEnemigo go to the
 * Player component, while moves the enemy uses on itself and attacks it receives both pass through
 * mostrarObjeto, which applies damage, status effects or stat bonuses. Update redraws the health
 * bar every frame from salud and saludBase.
 */
using UnityEngine;

public class Enemigo : MonoBehaviour {

    //Constantes Energia
    public float salud = 100;
    public float saludBase = 100;
    //Ataques
    public GameObject[] ataques;
    //Barra de salud
    private GameObject barraSangre;

    private GameObject canvas;
    //player
    private GameObject player;

    /// <summary>
    /// Multiplier applied in recibirAtaque to the damage left after defence. For example, 12
    /// remaining points with factorDano 1.5 remove 18 health.
    /// </summary>
    public float factorDano;

    //Botiquines
    public int botiquines;
    public int botiquinesGrandes;
    //Anti
    public int antiQuemaduras;
    public int antiEnvenenamiento;
    public int antiParalizado;
    public bool envenenado;
    public bool quemado;
    public bool paralizado;
    public GameObject aplicarCura;
    
    //Aumento en ataque y defensa
    public int aumentoAtaque;
    /// <summary>
    /// aumentoDefensa is set by a self-used move in mostrarObjeto and reset to zero after the next
    /// hit, so it protects only once. The Nivel bonuses are applied on every use and are never
    /// changed here.
    /// </summary>
    public int aumentoDefensa;
    public int aumentoAtaqueNivel;
    public int aumentoDefensaNivel;

    //Información adicional Enemigo
    public bool tipoAtaque;
    /// <summary>
    /// Raises the random healing array in validaDano from 3 to 6 entries.
    /// </summary>
    public bool prioridadCurarse;
    public bool tipoNeutro = true;

    //validar turnos por paralización de personaje
    private int turnosParalizado;

    /// <summary>
    /// The health bar must be the enemy's first child, and its own first child is the part that
    /// gets scaled. The enemy's second child marks where mostrarObjeto places move objects.
    /// </summary>
    void Start () {
        turnosParalizado = 0;
        //GESTIÓN DE PLAYER
        player = GameObject.FindGameObjectWithTag(Tags.PLAYER);
        canvas = GameObject.FindGameObjectWithTag(Tags.CANVAS);

        //GESTIÓN DE ENEMIGO
        barraSangre = transform.GetChild(0).gameObject;
    }
	
    
    void Update () {
        actualizarSalud();
    }

    /*Actualizar la barra de salud*/
    private void actualizarSalud()
    {
        GameObject barraPV = barraSangre.transform.GetChild(0).gameObject;

        // The ratio of current to base health is used as the bar's x-scale, so 50 of 100 gives
        // 0.5. Negative health is clamped to zero so the bar never flips.
        float escalaPV = salud / saludBase;

        if (escalaPV <= 0)
            escalaPV = 0.0f;

        if (escalaPV >= 100)
            escalaPV = 100.0f;

        barraPV.transform.localScale = new Vector3(escalaPV, 1, 1);

    }


    public void recibirAtaque(int dano) {
        // Both defence bonuses are taken off before the multiplier, and the result is floored at
        // zero. For example, 20 damage against 5 + 3 defence leaves 12.
        float danoRecibido = dano - aumentoDefensa - aumentoDefensaNivel;
        if (danoRecibido < 0)
            danoRecibido = 0.0f;
        salud -= (danoRecibido * factorDano);
        aumentoDefensa = 0;
    }

    public void accion() {
        // validaDano returns true when the turn went on a cure or a heal, which ends the turn
        // here.
        if(!validaDano())
            validarAtaqueDefensa();
    }

    /**
     * Validar si realizará un ataque o defensa
     */
    private void validarAtaqueDefensa()
    {
        int tamanio = 0;
        GameObject seleccionAtaque = null;

        if (tipoNeutro)
            tamanio = 7;

        if (tipoAtaque)
            tamanio = 8;
        
        int[] arregloAtaque = new int[tamanio];


        bool atacar = false;
        

        // Utilerias fills this array and searches it for a yes/no. Being paralysed forces the
        // defence branch whatever the result.
        Utilerias.asignarValoresAleatoriosArreglo(arregloAtaque, tamanio, 2);

        
        bool ataque = Utilerias.buscarValorRandom(arregloAtaque);
        if (ataque && !paralizado){
            Debug.Log("Ataque");
            atacar = true;
        }else
        {
            Debug.Log("Defensa");

            // With no defensive moves left, the enemy attacks instead.
            if (Utilerias.validarAtaquesExiste(this.ataques, false))
            {
                //Defensa
                seleccionAtaque = Utilerias.validarAtaques(this.ataques, false, false);

                canvas.GetComponent<CanvasNivel>().mostrarNotificacion(Constantes.NOMBRE_ENEMIGO + Mensajes.ATAQUE + seleccionAtaque.GetComponent<Ataque>().nombre, true);
                this.mostrarObjeto(seleccionAtaque, 3, 0);
                
            }
            else
            {
                atacar = true;
            }
            
        }

        if (atacar)
        {
            //Ataque
            bool forEnemigo;
            // If buscarAtaqueNotForEnemy finds nothing, a forEnemigo move is requested. Otherwise
            // Random.Range(1, 3) returns 1 or 2, a coin flip between the two kinds.
            if (!Utilerias.buscarAtaqueNotForEnemy(this.ataques))
            {
                forEnemigo = true;
            }
            else
            {
                if (Random.Range(1, 3) == 1)
                {
                    forEnemigo = false;
                }
                else
                {
                    forEnemigo = true;
                }
            }

            seleccionAtaque = Utilerias.validarAtaques(this.ataques, true, forEnemigo);
            // If no move of the requested kind remains, this falls back to one with forEnemigo
            // true.
            if (seleccionAtaque == null)
            {
                seleccionAtaque = Utilerias.validarAtaques(this.ataques, true, true);
            }
            canvas.GetComponent<CanvasNivel>().mostrarNotificacion(Constantes.NOMBRE_ENEMIGO + Mensajes.ATAQUE + seleccionAtaque.GetComponent<Ataque>().nombre, true);
            // Utilerias.realizarAtaque, given the enemy's health, decides whether the move lands.
            // On a hit, both attack bonuses are added to its damage on the player. On a miss, the
            // player's quitarAtaque is called on the move.
            if (seleccionAtaque.GetComponent<Ataque>().forEnemigo)
            {
                if(Utilerias.realizarAtaque(this.salud)){
                    player.GetComponent<Player>().mostrarObjeto(seleccionAtaque, 1, (this.aumentoAtaque + this.aumentoAtaqueNivel));
                }else
                {
                    player.GetComponent<Player>().quitarAtaque(seleccionAtaque);
                    canvas.GetComponent<CanvasNivel>().mostrarNotificacion(Constantes.NOMBRE_ENEMIGO + Mensajes.ATAQUE_FALLADO, true);
                }
            }else
            {
                // Other moves are used on the enemy itself as tipo 3, which applies their stat
                // bonuses.
                this.mostrarObjeto(seleccionAtaque, 3, 0);
            }
        }
    }

    private bool validaDano()
    {
        // curar starts true, so any cure or heal below reports that the turn was used.
        bool curar = true;
        bool entro = false;
        // The counter grows only on paralysed turns, and is reset when paralysis ends.
        if (paralizado)
            turnosParalizado ++;

        //Validar si se debe curar el enemigo de paralizado
        if (paralizado && this.antiParalizado > 0 )
        {
            mostrarObjeto(aplicarCura, 2, 0);
            Debug.Log("Enemigo Paralizado");
            this.antiParalizado--;
            paralizado = false;
            canvas.GetComponent<CanvasNivel>().mostrarNotificacion(Constantes.NOMBRE_ENEMIGO + Mensajes.PARALIZADO_NO, true);
            entro = true;
            turnosParalizado = 0;
        }
        else if (paralizado && turnosParalizado >= 3)
        {
            turnosParalizado = 0;
            paralizado = false;
            mostrarObjeto(aplicarCura, 2, 0);
            canvas.GetComponent<CanvasNivel>().mostrarNotificacion(Constantes.NOMBRE_ENEMIGO + Mensajes.PARALIZADO_NO, true);
            entro = true;
        }
        
        //Validar si se debe curar el enemigo de envenenado
        if (envenenado && this.antiEnvenenamiento > 0)
        {
            mostrarObjeto(aplicarCura, 2, 0);
            Debug.Log("Enemigo Envenenamiento");
            this.antiEnvenenamiento--;
            envenenado = false;
            canvas.GetComponent<CanvasNivel>().mostrarNotificacion(Constantes.NOMBRE_ENEMIGO + Mensajes.ENVENENADO_NO, true);
            entro = true;
        }

        //Validar si se debe curar el enemigo de quemaduras
        if (quemado && this.antiQuemaduras > 0)
        {
            mostrarObjeto(aplicarCura, 2, 0);
            Debug.Log("Enemigo Quemaduras");
            this.antiQuemaduras--;
            quemado = false;
            canvas.GetComponent<CanvasNivel>().mostrarNotificacion(Constantes.NOMBRE_ENEMIGO + Mensajes.QUEMADO_NO, true);
            entro = true;
        }

        // Any status cure ends the turn before health is considered.
        if (entro)
        {
            return curar;
        }

        // At 30 health or less, the large kit is tried first and its full amount is added. Capping
        // at 100 happens only in the random branch below.
        if (this.salud <= 30 && this.botiquinesGrandes > 0)
        {
            this.mostrarObjeto(aplicarCura, 2, 0);
            this.botiquinesGrandes--;
            this.salud += Constantes.BOTIQUIN_GRANDE;
            this.canvas.GetComponent<CanvasNivel>().mostrarNotificacion(Constantes.NOMBRE_ENEMIGO + Mensajes.SALUD_RECUPERADA + Constantes.BOTIQUIN_GRANDE, true);
        }
        else if (this.salud <= 30 && this.botiquines > 0)
        {
            this.mostrarObjeto(aplicarCura, 2, 0);
            this.botiquines--;
            this.salud += Constantes.BOTIQUIN;
            this.canvas.GetComponent<CanvasNivel>().mostrarNotificacion(Constantes.NOMBRE_ENEMIGO + Mensajes.SALUD_RECUPERADA + Constantes.BOTIQUIN, true);
        }
        else if (this.salud >= 100)
        {
            curar = false;
        }
        else
        {
            // Here healing is a random choice. The small kit is tried before the large one, and if
            // salud plus the kit reaches 100, health is set to exactly 100.
            int valor = 3;

            if (prioridadCurarse)
            {
                valor = 6;
            }

            int[] arreglo = new int[valor];
            Utilerias.asignarValoresAleatoriosArreglo(arreglo, valor, 1);
            if (Utilerias.buscarValorRandom(arreglo))
            {
                if (this.botiquines > 0)
                {
                    this.mostrarObjeto(aplicarCura, 2, 0);
                    this.botiquines--;
                    if ((this.salud + Constantes.BOTIQUIN) >= 100)
                    {
                        this.salud = 100;
                    }
                    else
                    {
                        this.salud += Constantes.BOTIQUIN;
                    }
                    this.canvas.GetComponent<CanvasNivel>().mostrarNotificacion(Constantes.NOMBRE_ENEMIGO + Mensajes.SALUD_RECUPERADA + Constantes.BOTIQUIN, true);
                }
                else if (this.botiquinesGrandes > 0)
                {
                    this.mostrarObjeto(aplicarCura, 2, 0);
                    this.botiquinesGrandes--;
                    if ((this.salud + Constantes.BOTIQUIN_GRANDE) >= 100)
                    {
                        this.salud = 100;
                    }
                    else
                    {
                        this.salud += Constantes.BOTIQUIN_GRANDE;
                    }
                    this.canvas.GetComponent<CanvasNivel>().mostrarNotificacion(Constantes.NOMBRE_ENEMIGO + Mensajes.SALUD_RECUPERADA + Constantes.BOTIQUIN_GRANDE, true);
                }
                else
                {
                    curar = false;
                }
            }
            else
            {
                curar = false;
            }
        }
        
        return curar;

    }

    /// <summary>
    /// tipo selects the effect: 1 is an incoming attack, 2 spawns a copy of obj at the enemy, and 3
    /// is a move the enemy uses on itself. aumentoAtaqueEnem is added to the damage only for tipo
    /// 1. Before any of these, obj is moved to the enemy's second child with z set to -0.5.
    /// </summary>
    public void mostrarObjeto(GameObject obj, int tipo, int aumentoAtaqueEnem)
    {
        Vector3 position = transform.GetChild(1).transform.position;
        position.z = -0.5f;
        obj.transform.position = position;

        if (tipo == 1)
        {
            obj.SetActive(true);
            quitarAtaque(obj);
            this.recibirAtaque((obj.GetComponent<Ataque>().dano + aumentoAtaqueEnem));
            // Status effects are rolled once, using an array sized by porcentaje. A success
            // applies every status the move carries.
            if (obj.GetComponent<Ataque>().quemar || obj.GetComponent<Ataque>().paralisar || obj.GetComponent<Ataque>().envenenar)
            {
                int[] arreglo = new int[obj.GetComponent<Ataque>().porcentaje];
                Utilerias.asignarValoresAleatoriosArreglo(arreglo, obj.GetComponent<Ataque>().porcentaje, 1);
                if (Utilerias.buscarValorRandom(arreglo))
                {
                    if(obj.GetComponent<Ataque>().quemar)
                        this.quemado = true;
                    if (obj.GetComponent<Ataque>().paralisar)
                        this.paralizado = true;
                    if (obj.GetComponent<Ataque>().envenenar)
                        this.envenenado = true;
                }
            }
        }
        else if (tipo == 2)
            Instantiate(obj, position, obj.transform.rotation);
        else if (tipo == 3)
        {
            obj.SetActive(true);
            quitarAtaque(obj);

            // Nonzero bonuses replace the current ones instead of adding to them.
            if(obj.GetComponent<Ataque>().aumentoDefensa != 0)
            {
                this.aumentoDefensa = obj.GetComponent<Ataque>().aumentoDefensa;
            }

            if (obj.GetComponent<Ataque>().aumentoAtaque != 0)
            {
                this.aumentoAtaque = obj.GetComponent<Ataque>().aumentoAtaque;
            }
        }

    }

    /// <summary>
    /// Spends one use of the move by lowering cantidad on its Ataque component. It is called for
    /// both tipo 1 and tipo 3 uses.
    /// </summary>
    public void quitarAtaque(GameObject obj)
    {
        obj.GetComponent<Ataque>().cantidad--;
    }


}
