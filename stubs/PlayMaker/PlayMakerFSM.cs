// Stand-in for PlayMaker's FSM component: it keeps the events it receives, in order. An FSM's graph
// is editor data and is not run here.
using System.Collections.Generic;
using UnityEngine;

public class PlayMakerFSM : Behaviour
{
	public string FsmName;
	/// <summary>Made at the first event, so that copies of a prefab do not share it.</summary>
	public List<string> events;

	public void SendEvent(string eventName)
	{
		(events ??= new List<string>()).Add(eventName);
	}
}
