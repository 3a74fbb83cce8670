/*
 * Each frame, moves scrollArea along the line from pointA to pointB, in the opposite direction, by
 * the slider percentage.
 */
using UnityEngine;

namespace Buttons2D
{
	public class ScrollField : MonoBehaviour
	{
		public Button2DR_Slider slider = null;
		public Transform pointA;
		public Transform pointB;
		public Transform scrollArea;

		void Update()
		{
			// Example: pointA at x 0, pointB at x 10 and percentage 0.5 place scrollArea at x -5.
			scrollArea.position = pointA.position - (pointB.position - pointA.position) * slider.sliderPercentage;
		}
	}
}
