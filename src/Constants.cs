/*
 * Shared field geometry and limits. mid is the halfway line Puck uses, the y values are start
 * spots, and PUCK_SPEEDS is indexed by Settings.speed.
 */
using UnityEngine;

public class Constants : MonoBehaviour {

	public const float mid = 0;
	public const float height = 4.13f;
	public const float width = 3.0f;

	public const float sizeHelpStr = 0.25f;
	public const float yStartTop = 6.0f;
	public const float yStartBot = -6.0f;

	public const float yPuckTop = 1.6f;
	public const float yPuckBot = -1.6f;

	public static float[] PUCK_SPEEDS = {30f, 55f, 200f};
}
