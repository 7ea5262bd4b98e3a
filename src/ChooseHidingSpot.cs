/*
 * Picks the navigation target rig nearest the AI's body in Start, then walks the AI there each
 * tick. Within one unit of it, the action clears the "isHiding" working-memory flag and succeeds.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;
using RAIN.Navigation.Targets;

[RAINAction]
public class ChooseHidingSpot : RAINAction
{
    /// <summary>
    /// World position of the chosen spot. When the scene has no rigs, it keeps its previous value,
    /// which starts at zero.
    /// </summary>
    private Vector3 hideTarget;

	public ChooseHidingSpot() { }

	public override void Start(RAIN.Core.AI ai)
	{
		 NavigationTargetRig[] spots = Object.FindObjectsOfType(typeof(NavigationTargetRig)) as NavigationTargetRig[];
		
		if(spots.Length == 0)
		{
			return;
		}

		float closestDistance = float.MaxValue;
		Vector3 closestSpot = Vector3.zero;

		foreach (NavigationTargetRig spot in spots) 
		{
			// The distance is measured to the rig position plus its target offset, the same point
			// that is stored as the hiding target below.
			float distance = Vector3.Distance(ai.Body.transform.position, spot.transform.position + spot.Target.PositionOffset);
			if(distance < closestDistance)
			{
				closestDistance = distance;
				closestSpot = spot.transform.position + spot.Target.PositionOffset;
			}
		}

		hideTarget = closestSpot;

		base.Start(ai);
	}

	public override ActionResult Execute(RAIN.Core.AI ai)
	{
		if(Vector3.Distance(hideTarget, ai.Body.transform.position) < 1f)
		{
			ai.WorkingMemory.SetItem<bool>("isHiding", false);
			return ActionResult.SUCCESS;
		}

		ai.Motor.MoveTo(hideTarget);
		return ActionResult.RUNNING;
	}

	public override void Stop(RAIN.Core.AI ai)
	{
		base.Stop(ai);
	}
}
