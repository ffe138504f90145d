/*
 * On Start, remaps the x position through UIResolutionSet.newPosX. When ShouldScale or scalexy is
 * set, it remaps the x scale, or both x and y scale, through newScaleValue; ShouldScale wins if
 * both are set.
 */
using UnityEngine;

public class adjustToScreen : MonoBehaviour {

	public bool ShouldScale;
	public bool scalexy;
	void  Awake (){

	}
	void Start() {

		transform.position = new Vector3 (UIResolutionSet.newPosX (transform.position.x), transform.position.y, transform.position.z);

		if (ShouldScale) {
						transform.localScale = new Vector3 (UIResolutionSet.newScaleValue (transform.localScale.x), transform.localScale.y, transform.localScale.z);
				} else if (scalexy) {
			transform.localScale = new Vector3 (UIResolutionSet.newScaleValue (transform.localScale.x), UIResolutionSet.newScaleValue(transform.localScale.y), transform.localScale.z);
		}
				}


     	void Update ()
	{
	}

}
