/*
 * Blinks the renderer green and white while the child AI's "isAttacking" flag is set, and shows
 * white otherwise.
 */
using UnityEngine;
using RAIN.Core;

public class Enemy : MonoBehaviour 
{
	private AIRig aiRig;

	private const float blinkLength = 0.1f;
	private float blinkTime = 0f;

	private void Start()
	{	
		aiRig = GetComponentInChildren<AIRig>();
	}

	private void Update()
	{
		bool attacking = aiRig.AI.WorkingMemory.GetItem<bool>("isAttacking");
		if(attacking)
		{
			blinkTime += Time.deltaTime;

			if(blinkTime > blinkLength)
			{
				// Wrapping to -0.1 makes a cycle: green while the timer runs from -0.1 to 0, then
				// white from 0 to 0.1.
				blinkTime = -blinkLength;
			}
			if(blinkTime < 0)
			{
				renderer.material.color = Color.green;
			}
			else
			{
				renderer.material.color = Color.white;
			}
		}
		else
		{
			renderer.material.color = Color.white;
		}
	}
}
