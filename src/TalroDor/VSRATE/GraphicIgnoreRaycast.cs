/*
 * Makes this UI graphic reject every canvas raycast, so clicks pass through it; each tested screen
 * point is logged.
 */
using UnityEngine;

namespace TalroDor.VSRATE{
	public class GraphicIgnoreRaycast : MonoBehaviour, ICanvasRaycastFilter {
		public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
		{
			print("screenPoint = "+screenPoint);
			return false;
		}
	}
}
