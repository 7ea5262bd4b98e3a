/*
 * Removes the gold object referenced in working memory by clearing the "gold" entry and destroying
 * the object, then succeeds on the first tick.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class PickUpGold : RAINAction
{
	public PickUpGold() 
	{
		actionName = "PickUpGold";
	}

	public override void Start(RAIN.Core.AI ai)
	{
		base.Start(ai);

		GameObject goldItem = ai.WorkingMemory.GetItem<GameObject>("gold");
		// Clearing the entry lets ChooseRandomSpot, which fails while "gold" is set, wander again.
		ai.WorkingMemory.SetItem<GameObject>("gold", null);

		Object.Destroy(goldItem);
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
