/*
 * Sets the AI's "donePatrolling" working-memory flag to true when started and reports success at
 * once.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class StopPatrolling : RAINAction
{
	public StopPatrolling() 
	{
		actionName = "StopPatrolling";
	}

	public override void Start(RAIN.Core.AI ai)
	{
		base.Start(ai);

		ai.WorkingMemory.SetItem<bool>("donePatrolling", true);
	}

	public override ActionResult Execute(RAIN.Core.AI ai)
	{
		return ActionResult.SUCCESS;
	}

	public override void Stop(RAIN.Core.AI ai)
	{
		base.Stop(ai);
	}
}
