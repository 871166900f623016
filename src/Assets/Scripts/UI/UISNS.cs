/*
 * A MonoBehaviour whose only method, Start, is empty.
 */
using UnityEngine;

public class UISNS : MonoBehaviour {

	void Start () {
	
	}
	
	
	}
