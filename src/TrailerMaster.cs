/*
 * Holds an inspector-set string array named cargoTypes and has no behaviour of its own.
 */
using UnityEngine;
using Assets.Source.Routine;

public class TrailerMaster : MonoBehaviour {

	public string[] cargoTypes;
}
