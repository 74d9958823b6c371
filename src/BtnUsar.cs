/*
 * Handles the shop's use button for one product and branches on its tipoProducto. Type 1 flips the
 * equipado flag of every ropaComprada entry with the product's name. Type 2 adds or removes the
 * named entry in the equipped ataques list, then copies the new state onto the matching
 * ataquesComprados record. Type 3 consumes remedies from the save data. Each branch then redraws
 * the affected shop section on the tagged canvas, hides its indicadores and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnUsar : MonoBehaviour
{
	public GameObject productoEquipar;
	/// <summary>
	/// The state the button currently stands for; pressing it applies the opposite state.
	/// </summary>
	public bool equipado;

	public void equiparArticulo ()
	{
		GameObject canvas = GameObject.FindGameObjectWithTag (Tags.CANVAS);

		if (productoEquipar.GetComponent<Producto> ().tipoProducto == 1) {
			foreach (ArticuloComprado a in LoadingData.data.ropaComprada) {
				if (a.nombre == productoEquipar.GetComponent<Producto> ().nombre) {
					// Every entry with a matching name is flipped, not only the first one.
					if (equipado) {
						a.equipado = false;
					} else {
						a.equipado = true;
					}
				}
			}
            canvas.GetComponent<CanvasTienda>().inicializarAtaques();
            canvas.GetComponent<CanvasTienda>().activarProductos(LoadingData.data.ropaComprada);
            canvas.GetComponent<CanvasTienda>().indicadores.gameObject.SetActive(false);
            // Only clothing changes run validarRopa on the canvas; the attack and remedy branches
            // skip it.
            canvas.GetComponent<CanvasTienda>().validarRopa();
			LoadingData.Save ();


		}
		if (productoEquipar.GetComponent<Producto> ().tipoProducto == 2) {
			if (equipado) {
				foreach (AtaqueInformacion ata in LoadingData.data.ataques) {
					if (ata.nombre == productoEquipar.GetComponent<Producto> ().nombre) {
						productoEquipar.GetComponent<Producto> ().equipado = false;
						// The loop breaks right after Remove, so the foreach never continues over
						// the list it changed, and only the first matching attack is removed.
						LoadingData.data.ataques.Remove (ata);
						break;
					}
				}

			} else {
				productoEquipar.GetComponent<Producto> ().equipado = true;
				AtaqueInformacion at = new AtaqueInformacion ();
				at.nombre = productoEquipar.GetComponent<Producto> ().nombre;
				LoadingData.data.ataques.Add (at);
			}

			foreach (ArticuloComprado act in LoadingData.data.ataquesComprados) {
				if (act.nombre == productoEquipar.GetComponent<Producto> ().nombre) {
					// The Producto's equipado, set just above in either branch, is what gets
					// copied into the purchase record, so the saved list matches the equipped
					// ataques.
					act.equipado = productoEquipar.GetComponent<Producto> ().equipado;
					break;
				}
			}
            canvas.GetComponent<CanvasTienda>().inicializarAtaques();
            canvas.GetComponent<CanvasTienda>().activarProductos(LoadingData.data.ataquesComprados);
            canvas.GetComponent<CanvasTienda>().indicadores.gameObject.SetActive(false);
            LoadingData.Save ();

		}

		if (productoEquipar.GetComponent<Producto> ().tipoProducto == 3) {
			// Each flag is handled on its own, so a product with several flags applies every
			// effect and spends one of each matching counter.
			if (productoEquipar.GetComponent<Producto> ().salud) {
				LoadingData.data.salud += Constantes.BOTIQUIN;
				// Health never ends above 100: if salud plus BOTIQUIN exceeds 100, it is set back
				// to exactly 100.
				if (LoadingData.data.salud > 100) {
					LoadingData.data.salud = 100;
				}
				LoadingData.data.botiquines--;
			}
			if (productoEquipar.GetComponent<Producto> ().quemadura) {
				LoadingData.data.quemado = false;
				LoadingData.data.antiQuemaduras--;
			}
			if (productoEquipar.GetComponent<Producto> ().envenenamiento) {
				LoadingData.data.envenenado = false;
				LoadingData.data.antiEnvenenamiento--;
			}
			if (productoEquipar.GetComponent<Producto> ().paralisis) {
				LoadingData.data.paralizado = false;
				LoadingData.data.antiParalizado--;
			}
            canvas.GetComponent<CanvasTienda>().activarMedicina();
            canvas.GetComponent<CanvasTienda>().indicadores.gameObject.SetActive(false);

            LoadingData.Save();

		}



	}

}
