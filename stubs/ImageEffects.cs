// Stand-in for the engine's standard assets image effect MotionBlur: a behaviour that draws nothing.
namespace UnityStandardAssets.ImageEffects
{
	public class MotionBlur : UnityEngine.Behaviour { }
}
