using UnityEngine;

/// <summary>
/// The driver's free view; CarCameras switches it off at Start.
/// </summary>
[System.Serializable]
public class CamFreeView : MonoBehaviour {
}
