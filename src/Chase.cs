/*
 * Steers the AI each tick toward the scene object named "player", looked up once in Start.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class Chase : RAINAction
{
	public GameObject player;

	public Chase() { }

	public override void Start(RAIN.Core.AI ai)
	{
		base.Start(ai);

		player = GameObject.Find("player");
	}

	public override ActionResult Execute(RAIN.Core.AI ai)
	{
		if(player == null)
			return ActionResult.FAILURE;

		ai.Motor.MoveTo(player.transform.position);
		// Never returns SUCCESS, so chasing continues until the action is stopped from outside.
		return ActionResult.RUNNING;
	}

	public override void Stop(RAIN.Core.AI ai)
	{
		base.Stop(ai);
	}
}
