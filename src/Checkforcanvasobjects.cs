using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells the 3D tap handlers whether the pointer is over a canvas element, so that they leave
/// that tap to the canvas.
/// </summary>
public class Checkforcanvasobjects {

	/// <summary>
	/// True when a ray from any enabled camera through the pointer hits an object on the "UI"
	/// layer that has an enabled Canvas on itself or one of its parents.
	/// </summary>
	public static bool CheckForCanvasObjectsfunc ()
	{
		int Uimask = 1 << LayerMask.NameToLayer ("UI");
		RaycastHit hit;
		foreach (Camera Cam in Camera.allCameras) {
			if (Physics.Raycast (Cam.ScreenPointToRay (Input.mousePosition), out hit, Cam.farClipPlane, Uimask)) {
				for (Transform Parentobj = hit.transform; Parentobj != null; Parentobj = Parentobj.parent) {
					Canvas Thiscanvas = Parentobj.GetComponent<Canvas> ();
					if (Thiscanvas && Thiscanvas.enabled) {
						return true;
					}
				}
			}
		}
		return false;
	}
}
