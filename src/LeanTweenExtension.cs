/*
 * Extends LeanTween descriptors so alpha and scale tweens drive a tk2dSprite instead of the
 * transform. setSprite takes the sprite's current value as the start, installs an update callback
 * that writes each tweened value into the sprite, and turns the tween into a plain callback. Call
 * it after the tween is created with its action type, because that type chooses the branch.
 */
using System;
using UnityEngine;

public static class LeanTweenExtension
{
	public static LTDescr setSprite(this LTDescr ltdescr, tk2dSprite sprite){
		if(sprite == null)
			throw new UnityException("LeanTween.setSprite(): no sprite provided");
		switch(ltdescr.type){ 
			case TweenAction.ALPHA:
				// Only x of the from vector carries the value, so the sprite's current alpha is
				// the start.
				ltdescr.setFrom (new Vector3 (sprite.color.a, 0f, 0f));
				ltdescr.setOnUpdate ((float alpha, System.Object tk2dspr) => {
					Color col = (tk2dspr as tk2dSprite).color;
					col.a = alpha;
					(tk2dspr as tk2dSprite).color = col;
				}, sprite);
			break;
			
			case TweenAction.SCALE:
				ltdescr.setFrom (sprite.scale);
				// Uniform scale sets x and y and keeps z; the lambda reads the captured sprite's
				// live scale.
				ltdescr.setOnUpdate ((float scale, System.Object tk2dspr) => {
					(tk2dspr as tk2dSprite).scale = new Vector3 (scale, scale, sprite.scale.z);
				}, sprite);
			break;
			case TweenAction.SCALE_X:
				ltdescr.setFrom (sprite.scale);
				// Each single-axis case replaces one component and keeps the other two from the
				// sprite's scale at every update.
				ltdescr.setOnUpdate ((float scale, System.Object tk2dspr) => {
					(tk2dspr as tk2dSprite).scale = new Vector3 (scale, sprite.scale.y, sprite.scale.z);
				}, sprite);
				break;
			case TweenAction.SCALE_Y:
				ltdescr.setFrom (sprite.scale);
				ltdescr.setOnUpdate ((float scale, System.Object tk2dspr) => {
					(tk2dspr as tk2dSprite).scale = new Vector3 (sprite.scale.x, scale, sprite.scale.z);
				}, sprite);
				break;
			case TweenAction.SCALE_Z:
				ltdescr.setFrom (sprite.scale);
				ltdescr.setOnUpdate ((float scale, System.Object tk2dspr) => {
					(tk2dspr as tk2dSprite).scale = new Vector3 (sprite.scale.x, sprite.scale.y, scale);
				}, sprite);
				break;

			default:
			   	throw new UnityException ("LeanTween.setSprite(): action not yet supported "+ltdescr.type);
		}

		// Clearing onUpdateFloat and switching the type to CALLBACK leaves the sprite callback as
		// the only thing that applies the value, in place of the original action.
		ltdescr.onUpdateFloat = null;
		ltdescr.type = TweenAction.CALLBACK;
        return ltdescr;
	}

    /// <summary>
    /// Finds the tk2dSprite on the tween's own transform and throws if either the transform or the
    /// component is missing.
    /// </summary>
    public static LTDescr setSprite (this LTDescr ltdescr)
    {
        if (ltdescr.trans == null)
            throw new UnityException ("LeanTween.setSprite(): no gameobject set");
        tk2dSprite sprite = ltdescr.trans.GetComponent<tk2dSprite> ();
        if(sprite == null)
            throw new UnityException ("LeanTween.setSprite(): no sprite component found");
        return setSprite (ltdescr, sprite);
    }
}
