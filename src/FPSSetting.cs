/*
 * Sets Unity's target frame rate to the frames per second given.
 */
using UnityEngine;

public static class FPSSetting
{
	public static void initFPS(int fps)
	{
		Application.targetFrameRate = fps;
	}
}
