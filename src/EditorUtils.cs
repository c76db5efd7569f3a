/*
 * Declares EditorUtils as a MonoBehaviour with no members.
 */
using UnityEngine;

public class EditorUtils : MonoBehaviour {
}
