/*
 * A behaviour with no members; it adds only its type.
 */
using UnityEngine;

public class RaderPoint : MonoBehaviour {
}
