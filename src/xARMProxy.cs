using UnityEngine;

// Dummy class to avoid a reference to an empty namespace.
[ExecuteInEditMode]
public class xARMProxy : MonoBehaviour {
}
