/*
 * Lists three choices for whether a sprite frame animation resets.
 */
using UnityEngine;

namespace UnityToolbag
{
	public enum SpriteFrameAnimationResetOption
	{
		DontReset,
		ResetIfNew,
		ResetAlways
	}
}
