// Stand-ins for the camera image effects (Unity's standard assets and the SSAO Pro package): plain
// components whose enabled state the scenes' scores read; they draw nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Antialiasing : MonoBehaviour
	{
	}

	public class BloomOptimized : MonoBehaviour
	{
	}

	public class GlobalFog : MonoBehaviour
	{
	}
}

public class SSAOPro : MonoBehaviour
{
}
