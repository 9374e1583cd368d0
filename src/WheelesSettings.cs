/*
 * Pairs a Wheeles value with one connected-anchor number and has no behavior.
 */
using UnityEngine;

public class WheelesSettings {
	public Wheeles wheeles;
	public float connectedAnchor;
}
