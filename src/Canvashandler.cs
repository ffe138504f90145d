/*
 * Copies this object's enabled state onto the canvas, its scaler and its raycaster, so disabling
 * the object stops both drawing and UI hits.
 */
using UnityEngine;
using UnityEngine.UI;

public class Canvashandler : MonoBehaviour
{
	public Canvas _Thiscanvas;
	public CanvasScaler _Thiscanvasscaler;
	public GraphicRaycaster _Thisgraphicraycaster;
	void OnEnable()
	{
		_Thiscanvas.enabled=true;
		_Thiscanvasscaler.enabled=true;
		_Thisgraphicraycaster.enabled=true;
	}
	void OnDisable()
	{
		_Thiscanvas.enabled=false;
		_Thiscanvasscaler.enabled=false;
		_Thisgraphicraycaster.enabled=false;
	}
}
