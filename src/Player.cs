/*
 * Moves the object on the XZ plane with the arrow keys at MoveSpeed units per second, scaled by
 * frame time.
 */
using UnityEngine;
using RAIN.Core;

public class Player : MonoBehaviour 
{
	public float MoveSpeed = 1f;

	private void Start()
	{

	}
	
	private void Update()
	{
		if(Input.GetKey("up"))
		{
			transform.position += Vector3.forward * MoveSpeed * Time.deltaTime;
		}
		if(Input.GetKey("down"))
		{
			transform.position += Vector3.forward * -MoveSpeed * Time.deltaTime;
		}
		if(Input.GetKey("left"))
		{
			transform.position += Vector3.left * MoveSpeed * Time.deltaTime;
		}
		if(Input.GetKey("right"))
		{
			// Negating left gives rightward motion, and "down" uses negated forward in the same
			// way.
			transform.position += Vector3.left * -MoveSpeed * Time.deltaTime;
		}
	}
}
