/*
 * Stores a spawn position and a rotation as two inspector-set Vector3 values and has no behaviour
 * of its own.
 */
using UnityEngine;

public class LogsSpawnPoint : MonoBehaviour {

	public Vector3 spawnPos;
	public Vector3 spawnRot;
}
