// Stand-in for the energy-bar widget: holds the value it would draw.
using UnityEngine;

public class EnergyBar : MonoBehaviour {
	public int valueCurrent;
}
