/*
 * Finds an object's PlayMaker FSM by its name, giving the first match or null, and sends an event
 * to that FSM; nothing happens when no FSM has that name.
 */
using UnityEngine;

/// <summary>
/// Reaches an object's PlayMaker FSMs by their names.
/// </summary>
public static class PlayMakerExtensions
{
	public static PlayMakerFSM GetPlayMakerFsmByName(this GameObject go, string fsmName)
	{
		foreach (PlayMakerFSM fsm in go.GetComponents<PlayMakerFSM>())
		{
			if (fsm.FsmName == fsmName)
				return fsm;
		}
		return null;
	}

	public static void SendFSMEvent(this GameObject go, string fsmName, string eventName)
	{
		PlayMakerFSM fsm = go.GetPlayMakerFsmByName(fsmName);
		if (fsm != null)
			fsm.SendEvent(eventName);
	}
}
