/*
 * Picks a random level point in Start and stores it in working memory as "moveTarget". Each tick
 * it moves toward that point and succeeds within one unit.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class ChooseRandomSpot : RAINAction
{
	public ChooseRandomSpot() 
	{
		actionName = "ChooseRandomSpot";
	}

	public override void Start(RAIN.Core.AI ai)
	{
		Vector3 target = Ground.randomLevelPosition();

		ai.WorkingMemory.SetItem<Vector3>("moveTarget", target);
		
		base.Start(ai);
	}

	public override ActionResult Execute(RAIN.Core.AI ai)
	{
		GameObject goldItem = ai.WorkingMemory.GetItem<GameObject>("gold");
		// Checked every tick: any gold item in working memory ends the wander with FAILURE before
		// any movement.
		if(goldItem != null)
		{
			return ActionResult.FAILURE;
		}

		Vector3 target = ai.WorkingMemory.GetItem<Vector3>("moveTarget");

		if(Vector3.Distance(target, ai.Body.transform.position) < 1f)
		{
			return ActionResult.SUCCESS;
		}
		
		ai.Motor.MoveTo(target);
		return ActionResult.RUNNING;
	}

	public override void Stop(RAIN.Core.AI ai)
	{
		base.Stop(ai);
	}
}
