// Stand-in for the Control Freak touch controller: its zones are switched on; no touch is read.
using UnityEngine;

public class TouchController : MonoBehaviour
{
	public TouchZone[] touchZones;
}

public class TouchZone
{
	public bool enabled;

	public void Enable()
	{
		enabled = true;
	}
}
