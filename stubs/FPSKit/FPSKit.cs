// Stand-in for the first-person player kit: plain components holding what the scripts set; no
// movement, aiming, shooting or camera work runs here.
using UnityEngine;

public class GunHanddle : MonoBehaviour
{
	public Gun[] Guns;
	public Gun CurrentGun;

	public void SwitchGun(int index)
	{
		CurrentGun = Guns[index];
	}
}

public class Gun : MonoBehaviour
{
	/// <summary>Rounds in reserve.</summary>
	public int Clip;
	/// <summary>Rounds loaded.</summary>
	public int AmmoIn;

	public void InitializeState() {}
}

public class FPSController : MonoBehaviour
{
	public Camera FPSCamera;

	public void initRot() {}
}

public class FPSInputController : MonoBehaviour {}

public class FPSStatus : MonoBehaviour
{
	public void Initialize() {}
}

public class AS_ActionCamera : MonoBehaviour
{
	public void ClearTarget() {}

	public void CameraRestore() {}
}
