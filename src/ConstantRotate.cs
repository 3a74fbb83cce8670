/*
 * Spins its transform every frame by rotate degrees per second, scaled by frame time.
 */
using UnityEngine;

public class ConstantRotate : MonoBehaviour
{
	public Vector3 rotate;

	private void Update()
	{
		transform.Rotate(rotate * Time.deltaTime);
	}
}
