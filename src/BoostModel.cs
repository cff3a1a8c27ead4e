/*
 * Plain data holder for one boost: identifiers, price and display color.
 */
using UnityEngine;

public class BoostModel {
	public string id{ get; set; }
	public string nameId{ get; set; }
	public string descriptionId{ get; set; }
	public int price{ get; set; }
	public Color color;
}
