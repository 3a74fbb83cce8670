/*
 * On mobile platforms only, replaces the assigned box collider's size with newSize once at start.
 */
using UnityEngine;



public class MobileColliderExtender : MonoBehaviour
{
	public BoxCollider2D adjustCollider;
	public Vector2 newSize;
	
	void Start()
	{
		if (GameUtility.GetPlatform() == PlatformType.Mobile)
		{
        	adjustCollider.size = newSize;
		}
	}
}
