/*
 * Scales a sprite to cover the main orthographic camera's view and centres it on the camera,
 * keeping its parent's depth.
 */
using UnityEngine;

public class AdaptScreenUtil
{
	public static void FixSprite(SpriteRenderer render)
	{
		float height = Camera.main.orthographicSize * 2.0f;
		Vector2 screenSize = new Vector2(Camera.main.aspect *  height,height);

		Vector2 spriteSize = render.sprite.bounds.size;
	
		Vector2 scale = render.transform.localScale;

		float widthScale = screenSize.x / spriteSize.x;
		float heightScale = screenSize.y / spriteSize.y;

		// The larger ratio wins so both sides cover the view: a 10×20 view and a 5×5 sprite give
		// ratios 2 and 4, so the scale is multiplied by 4.
		if (widthScale >= heightScale)
			scale *= widthScale;
		else 
			scale *= heightScale;

		Vector3 pos = Camera.main.transform.position;
		pos.z = render.transform.parent.transform.position.z;
		render.transform.position = pos;
		render.transform.localScale = scale;
	}
}
