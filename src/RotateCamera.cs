/*
 * Declares a camera component that defines no fields or behavior.
 */
using UnityEngine;
using ControlFreak2;

public class RotateCamera : MonoBehaviour {

}
