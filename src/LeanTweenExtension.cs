using UnityEngine;

/// <summary>
/// Makes an alpha or scale tween drive the 2D Toolkit sprite on its object, its colour's alpha or
/// its scale, instead of the renderer or the transform.
/// </summary>
public static class LeanTweenExtension
{
	public static LTDescr setSprite(this LTDescr tween)
	{
		tk2dBaseSprite sprite = tween.trans.GetComponent<tk2dBaseSprite>();
		if (tween.type == TweenAction.ALPHA)
		{
			tween.from = new Vector3(sprite.color.a, 0, 0);
			tween.setOnUpdate((float alpha) =>
			{
				Color color = sprite.color;
				color.a = alpha;
				sprite.color = color;
			});
		}
		else if (tween.type == TweenAction.SCALE)
		{
			tween.from = sprite.scale;
			tween.setOnUpdate((Vector3 scale) => sprite.scale = scale);
		}
		tween.type = TweenAction.VALUE;
		return tween;
	}
}
