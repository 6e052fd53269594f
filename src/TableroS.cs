/*
 * Builds a board at start: it spawns the player, places fifteen stumps on distinct cells of a
 * four-column grid with 1.5-unit spacing, and stops the smoke. Each frame, an arrow key moves the
 * player one cell within a bounded range. The direction and axis of that move go into static
 * flags, which other scripts read through the static getters. Other code reports hits through
 * actualizarEstadoTerminacion. At fifteen hits the board plays the smoke, moves the totem and
 * loads escena1.
 */
using UnityEngine;

public class TableroS : MonoBehaviour {

	public GameObject tocon;
	public GameObject player;
	public GameObject pieza;

	private int[] matrizPosiciones = new int[15];
	private GameObject matrizTroncos;
	private int contadorPosiciones;
    private Vector3 posicionInicialJugador;

    /// <summary>
    /// These are static so the static getters can expose the last move without a board reference,
    /// and they keep their values until the next step.
    /// </summary>
    private static bool haciaIzda;
    private static bool haciaArriba;
    private static bool esHorizontal;
    /// <summary>
    /// Both count steps taken left and down from the start cell and stay within 0 to 3, so up and
    /// right are refused until the player has gone left or down.
    /// </summary>
    private int pasosIzda;
    private int pasosAbajo;
    private static bool seEstaMoviendo;
    private static int contadorAciertos;
    public GameObject humo;

    public GameObject totem;

    private static TableroS instancia;

    // Use this for initialization
    void Start () {
        seEstaMoviendo = false;
        contadorAciertos = 0;
        instancia = this;
        player = crearPlayer(4.09f, 4.76f);
        for (int k = 0; k < 15; k++)
        {
            int celda = randomizarPosiciones();
            // The cell index maps to column celda % 4 and row celda / 4, so 9 gives column 1, row
            // 2, placed at x 1.5, z 3.
            crearTocon(celda % 4, celda / 4);
        }
        var psA = humo.GetComponent<ParticleSystem>();
        psA.Stop();
    }
	
	// Update is called once per frame
	void Update () {
        moverJugador();
    }

    public static void actualizarEstadoTerminacion(int otroAcierto)
    {
        contadorAciertos += otroAcierto;
        // Using >= means reaching or passing fifteen triggers completado.
        if (contadorAciertos >= 15)
        {
            getInstancia().completado();
        }
    }

    /// <summary>
    /// Lazily finds the board in the scene on first use.
    /// </summary>
    public static TableroS getInstancia()
    {
        if (instancia == null)
        {
            instancia = FindObjectOfType<TableroS>();
            return instancia;
        }
        else
        {
            return instancia;
        }
    }

    public void completado()
    {
        var psA = humo.GetComponent<ParticleSystem>();
        psA.Play();
        totem.transform.position = new Vector3(1.5f, 0.31f,  3.39f);
        Application.LoadLevel("escena1");
    }

    public static bool getMovimiento()
    {
        return seEstaMoviendo;
    }

    /// <summary>
    /// At most one key is handled per frame, checked in the order up, left, right, down, escape.
    /// seEstaMoviendo is set true on a frame with a step and false when no key is handled.
    /// </summary>
    private void moverJugador()
    {
        if (Input.GetKeyDown("up")&& pasosAbajo>0)
        {
            seEstaMoviendo = true;
            player.transform.position = player.transform.position + new Vector3(0f, 0f, 1.5f);
            esHorizontal = false;
            haciaArriba = true;
            pasosAbajo--;
        } else if (Input.GetKeyDown("left") && pasosIzda<3)
        {
            seEstaMoviendo = true;
            player.transform.position = player.transform.position + new Vector3(-1.5f, 0f, 0f);
            esHorizontal = true;
            haciaIzda = true;
            pasosIzda++;
        } else if (Input.GetKeyDown("right") && pasosIzda>0)
        {
            seEstaMoviendo = true;
            player.transform.position = player.transform.position + new Vector3(1.5f, 0f, 0f);
            haciaIzda = false;
            esHorizontal = true;
            pasosIzda--;
        } else if (Input.GetKeyDown("down") && pasosAbajo<3)
        {
            seEstaMoviendo = true;
            player.transform.position = player.transform.position + new Vector3(0f, 0f, -1.5f);
            esHorizontal = false;
            haciaArriba = false;
            pasosAbajo++;
        } else if (Input.GetKeyDown("escape")){
            Application.Quit();
        } else
        {
            seEstaMoviendo = false;
        }

        
    }

	private GameObject crearPlayer(float posX, float posY)
	{
		Vector3 myVector = new Vector3(posX, -1f, posY);
		Quaternion myQuaternion = this.gameObject.transform.rotation;

        return Instantiate(player, myVector, myQuaternion);
    }

    private GameObject crearTocon(int posX, int posY)
	{
		Vector3 myVector = new Vector3((float)(posX*1.5), -1f, (float)(posY*1.5));
		Quaternion myQuaternion = this.gameObject.transform.rotation;
		
		return Instantiate(tocon, myVector, myQuaternion);
	}

    public static bool cogerDireccionH()
    {
        return haciaIzda;
    }

    public static bool cogerDireccionV()
    {
        return haciaArriba;
    }

    public static bool cogerEjeDesp()
    {
        return esHorizontal;
    }

    /// <summary>
    /// Draws 0 to 14 and recurses while that value is already stored, so each value is returned
    /// once. Only fifteen calls, as Start makes, can succeed before every value is taken.
    /// </summary>
    public int randomizarPosiciones()
	{
		int i;
		System.Random random = new System.Random();
		i = random.Next(0, 15);

		for (int j = 0; j < contadorPosiciones; j++) {
			if(i==matrizPosiciones[j]){
				return randomizarPosiciones();
			}
		}

		matrizPosiciones[contadorPosiciones]= i ;
		contadorPosiciones++;

		return i;
	}
}
