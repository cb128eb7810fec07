/*
 * A component whose empty per-frame Update gives it no behaviour.
 */
using UnityEngine;

public class DoorManager : MonoBehaviour {

	void Update () {
	
	}
}
