/*
 * Picks whether a title-safe size counts pixels or a percentage.
 */
using UnityEngine;

namespace UnityToolbag
{
	public enum TitleSafeSizeMode
	{
		Pixels,
		Percentage
	}
}
