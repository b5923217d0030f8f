/*
 * Shows the last frame's rate from unscaled delta time, truncated to an int; for example 0.02 s
 * gives 50 FPS.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour {

	public int avgFrameRate;
	public Text display_Text;

	public void Update() {
		avgFrameRate = (int)(1f / Time.unscaledDeltaTime);
		if (display_Text != null) {
			display_Text.text = avgFrameRate.ToString () + " FPS";
		}
	}
}
