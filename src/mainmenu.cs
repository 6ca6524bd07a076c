/*
 * Holds one static flag shared across scripts; Escape on Android clears it.
 */
using UnityEngine;

[System.Serializable]
public class mainmenu : MonoBehaviour {
	public static bool is_child_window_show;
}
