/*
 * Scrolls one material slot's texture by time: vertically when front is set, horizontally
 * otherwise. A flag on each axis reverses the direction.
 */
using UnityEngine;

public class ArrowPanelAnimation : MonoBehaviour {
	
	public float AnimationSpeed = 1;
	public bool ToLeft;
	public bool backward;
	public bool front;
	public bool StartAnimation = true;
	public float offset;
    public int indexValue;
	void Update () {
		// Offset comes from total game time, not from the last frame. For example, speed 0.5 at 4s
		// gives 2.
		offset = Time.time * AnimationSpeed;
		
		if(front)
		{
			if(backward)
			{
				offset*=-1;
			}
			
			
			// Writes the chosen material slot and keeps that slot's other axis.
			GetComponent<Renderer>().materials[indexValue].mainTextureOffset = new Vector2(GetComponent<Renderer>().materials[indexValue].mainTextureOffset.x, offset);
			
			if(offset>=10 || offset<=-10)
			{
				offset=0;
			}
		}
		else
		{
			// ToLeft only affects horizontal scrolling, and backward only affects vertical.
			if(ToLeft)
			{
				offset*=-1;
			}
			GetComponent<Renderer>().materials[indexValue].mainTextureOffset = new Vector2(offset, GetComponent<Renderer>().materials[indexValue].mainTextureOffset.y);
			if(offset>=10 || offset<=-10)
			{
				offset=0;
			}
		}
		
	}
}
