/*
 * Declares an empty MonoBehaviour that has no fields or behavior of its own.
 */
using UnityEngine;

public class FaceAura : MonoBehaviour {
}
