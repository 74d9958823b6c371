/*
 * A level-select button that, unless it is locked, stores its level number in Constantes.NIVEL,
 * sets Constantes.TURNO to true and loads the scene named by Niveles.NIVEL followed by that
 * number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BtnNivel : MonoBehaviour
{
	public int nivel;
	public bool bloqueado;

	// A locked level loads nothing.
	public void cargarNivel ()
	{
		if (!bloqueado) {
			Constantes.NIVEL = nivel;
			Constantes.TURNO = true;
			SceneManager.LoadScene (Niveles.NIVEL + nivel);
		}
	}



}
