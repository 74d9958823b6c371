/*
 * Buys the product linked to this button by subtracting its precio from the saved coin count and
 * recording the purchase in the shared save data. Types 1 and 2 become unequipped ArticuloComprado
 * entries in ropaComprada or ataquesComprados. Every other type raises one remedy counter for each
 * flag it has set. After saving, it hides the canvas indicadores, redraws the matching shop
 * section on the tagged canvas and finally refreshes the coin display.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;


public class BtnComprar : MonoBehaviour
{
	public GameObject productoCompra;



	public void realizarComprar ()
	{
		GameObject canvas = GameObject.FindGameObjectWithTag (Tags.CANVAS);

		// Only types 1 and 2 are stored as owned articles; any other value falls through to the
		// consumable branch.
		if (productoCompra.GetComponent<Producto> ().tipoProducto == 1
			|| productoCompra.GetComponent<Producto> ().tipoProducto == 2) {
			ArticuloComprado ar = new ArticuloComprado ();
			ar.index = productoCompra.GetComponent<Producto> ().index;
			ar.equipado = false;
			ar.nombre = productoCompra.GetComponent<Producto> ().nombre;

			// Replaced by the list the article was added to, so activarProductos redraws only that
			// section.
			List<ArticuloComprado> compras = new List<ArticuloComprado> ();

			LoadingData.data.numeroMonedas -= productoCompra.GetComponent<Producto> ().precio;
			if (productoCompra.GetComponent<Producto> ().tipoProducto == 1) {
                canvas.GetComponent<CanvasTienda>().indicadores.gameObject.SetActive(false);
				LoadingData.data.ropaComprada.Add (ar);
				compras = LoadingData.data.ropaComprada;

			} else if (productoCompra.GetComponent<Producto> ().tipoProducto == 2) {
                canvas.GetComponent<CanvasTienda>().indicadores.gameObject.SetActive(false);
                LoadingData.data.ataquesComprados.Add (ar);
				compras = LoadingData.data.ataquesComprados;
			}
		

            // The save runs before the shop is redrawn, so the redraw and the save file show the
            // same purchase.
            LoadingData.Save();
            canvas.GetComponent<CanvasTienda>().activarProductos(compras);
        } else {

			LoadingData.data.numeroMonedas -= productoCompra.GetComponent<Producto> ().precio;
			// The flags are checked independently, so a product with several of them set raises
			// each matching counter by one.
			if (productoCompra.GetComponent<Producto> ().envenenamiento) {
				LoadingData.data.antiEnvenenamiento++;
			} 
			if (productoCompra.GetComponent<Producto> ().paralisis) {
				LoadingData.data.antiParalizado++;
		} 
			if (productoCompra.GetComponent<Producto> ().quemadura) {
				LoadingData.data.antiQuemaduras++;
			} 
			if (productoCompra.GetComponent<Producto> ().salud) {
				LoadingData.data.botiquines++;
			}
            canvas.GetComponent<CanvasTienda>().indicadores.gameObject.SetActive(false);
            LoadingData.Save ();
			canvas.GetComponent<CanvasTienda> ().activarMedicina ();
           
		}
		canvas.GetComponent<CanvasTienda> ().monedas ();
	}



}
