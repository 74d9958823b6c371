using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Level button data: the level number and whether it is locked.
/// </summary>
public class BtnNivel : MonoBehaviour
{
	public int nivel;
	public bool bloqueado;




}
