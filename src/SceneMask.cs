/*
 * Drives a tutorial spotlight. SetArea writes X and Y radii and a centre into the SpriteRenderer
 * material's shader, moves and sizes a 2D collider over the target transform, and tweens the mask
 * in. ClearArea zeroes all of these and tweens it back. Both use the static Material and
 * BoxCollider, so InitAtOnce must have run first.
 */
using UnityEngine;

public class SceneMask : Regist {
	public static SceneMask inst;
	public static Material Material;
	public static BoxCollider2D BoxCollider;
	public override bool InitAtOnce(){
		// When the base call returns true, this returns before any static is assigned.
		if(base.InitAtOnce()) return true;
		inst = this;
		enabled = true;
		Material = GetComponent<SpriteRenderer>().material;
		BoxCollider = ResourceManager.Get<BoxCollider2D>("TutorialCollider",true);
		return false;
	}

	public static void SetArea(Transform tra, Vector3 screenPos, float radiusX, float radiusY)
	{
		Material.SetFloat("_RadiusX", radiusX);
		Material.SetFloat("_RadiusY", radiusY);
		Material.SetVector("_Center",screenPos);
		BoxCollider.transform.SetX(tra.position.x);
		BoxCollider.transform.SetY(tra.position.y);
		// The collider is 36 units per X radius and 20 per Y radius; for example, radiusX 0.5 and
		// radiusY 1 give an 18 by 20 box.
		BoxCollider.size = new Vector2(36 * radiusX,20 * radiusY);
		ResourceManager.Get("TutorialMask",true).TweenForSr();
	}

	public static void ClearArea()
	{
		Material.SetFloat("_RadiusX", 0);
		Material.SetFloat("_RadiusY", 0);
		Material.SetVector("_Center",new Vector2(0,0));
		BoxCollider.transform.SetX(0);
		BoxCollider.transform.SetY(0);
		BoxCollider.size = new Vector2();
		ResourceManager.Get("TutorialMask",true).TweenBacSr();
	}
}
