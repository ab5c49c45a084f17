using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Display the touch position in 2d
/// </summary>

public class InfoTouches : MonoBehaviour {
	public Text leftText;				// The Left Axis
	public Text rightText;				// The Right Axis
	public SimpleTouchController leftController;
	public SimpleTouchController rightController;
	
	/// <summary>
	/// Rewrites both labels every frame from each controller's current touch position. All four
	/// references must be assigned in the inspector.
	/// </summary>
	void Update () {
		// Update it with the text of the gameobject.
		leftText.text = "Left Touch:\nx: " + leftController.GetTouchPosition.x + 
						"\ny: " + leftController.GetTouchPosition.y;
		
		// Update it with the text of the gameobject.
		rightText.text = "Right Touch:\nx: " + rightController.GetTouchPosition.x + 
						"\ny: " + rightController.GetTouchPosition.y;  
	}
}
