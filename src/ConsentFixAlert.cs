/*
 * A Unity component whose per-frame Update does nothing.
 */
using UnityEngine;

public class ConsentFixAlert : MonoBehaviour {
	void Update () {
        
	}
}
