/*
 * Stores the ground's renderer bounds in Start so that randomLevelPosition can pick points on the
 * level.
 */
using UnityEngine;
using RAIN.Core;

public class Ground : MonoBehaviour 
{
	private const float LevelHeight = 0.5f;
	
	private static Vector3 min;
	private static Vector3 max;

	public static Vector3 randomLevelPosition()
	{
		return new Vector3
		{
			x = Random.Range(min.x, max.x),
			y = LevelHeight,
			z = Random.Range(min.z, max.z)
		};
	}

	private void Start()
	{
		Bounds bounds = renderer.bounds;

		// Corners are scaled toward the world origin, so a max x of 10 becomes 9.
		min = bounds.min * 0.9f;
		max = renderer.bounds.max * 0.9f;
	}

	private void Update()
	{

	}
}
