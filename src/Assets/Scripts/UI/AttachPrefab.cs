/*
 * Holds a prefab reference and, on Start, reads the cell height of the UIGrid on this object.
 */
using UnityEngine;

public class AttachPrefab : MonoBehaviour {

	public GameObject attachPrefab;
	
	void Start () {
		float temp_height = gameObject.GetComponent<UIGrid>().cellHeight;
	}
}
