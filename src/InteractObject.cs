/*
 * Holds a reference to another GameObject, set in the Inspector, for other scripts to read.
 */
using UnityEngine;

public class InteractObject : MonoBehaviour {

	public GameObject ExaminableObject;

}
