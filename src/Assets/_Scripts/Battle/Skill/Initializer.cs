/*
 * Declares a MonoBehaviour whose Start and Update callbacks are both empty.
 */
using UnityEngine;
public class Initializer : MonoBehaviour 
{	
    void Update()
    {
    }

	void Start () 
	{
	}
}
