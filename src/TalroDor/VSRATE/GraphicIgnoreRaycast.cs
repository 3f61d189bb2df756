/*
 * Always rejects canvas raycasts, so this graphic never receives clicks; input passes to whatever
 * lies beneath.
 */
namespace TalroDor.VSRATE
{
	using UnityEngine;
	using UnityEngine.UI;

	public class GraphicIgnoreRaycast : MonoBehaviour, ICanvasRaycastFilter
	{

		public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
		{
		    print("screenPoint = " + screenPoint);
		    return false;
		}

	}
}
