/*
 * Gives a clicked object a press effect with iTween: pressing shrinks it to 90% and tints it grey,
 * then punches its scale, and releasing tweens it back to the size saved in Awake and to white.
 */
using UnityEngine;

public class ClickButtonEffect : MonoBehaviour {
	
	Vector3 orgScale = Vector3.zero;
	
	void Awake() 
	{
		orgScale = transform.localScale;
	}
	
	void OnMouseDown() 
	{
		// Stopping running tweens and restoring the saved scale first makes the 0.9 target
		// relative to the original size, so repeated presses don't shrink the object further each
		// time.
		iTween.Stop(gameObject);
		transform.localScale = orgScale;
		iTween.ScaleTo(gameObject,iTween.Hash("scale", gameObject.transform.localScale * 0.9f,"time",0.3f,"easeType", iTween.EaseType.easeOutBack,"onComplete","onCompleteTween","oncompletetarget",gameObject));
		iTween.ColorTo(gameObject, iTween.Hash("color", Color.grey, "time", 0.2f));
	}
		
	void onCompleteTween()
	{
		iTween.PunchScale(gameObject, iTween.Hash("x",0.25,"y", 0.25,"time",0.5f,"easetype","easeoutback"));
	}
	
	void OnMouseUp()
	{
		iTween.ScaleTo(gameObject,iTween.Hash("scale",orgScale,"time",0.3f,"easeType", iTween.EaseType.easeInOutBack));
		iTween.ColorTo(gameObject, iTween.Hash("color", Color.white, "time", 0.3f));
	}
	
	void OnMouseUpAsButton()
	{
		iTween.Stop(gameObject);
		iTween.ScaleTo(gameObject,iTween.Hash("scale",orgScale,"time",0.3f,"easeType", iTween.EaseType.easeInOutBack));
		iTween.ColorTo(gameObject, iTween.Hash("color", Color.white, "time", 0.3f));
	}
}
