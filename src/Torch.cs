/*
 * BreakUponWeight plays the torch's "animation" clip through the inherited ChangeAnim, passing
 * false, and returns its float result.
 */
using UnityEngine;

public class Torch : SpineItem
{
	public float BreakUponWeight()
	{
		return ChangeAnim("animation", false);
	}
}
