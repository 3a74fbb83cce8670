/*
 * Shows a 0 to 1 fraction as a truncated whole percent with a fixed suffix.
 */
using UnityEngine;

public class XonPercentageShow : MonoBehaviour
{
	public SpriteText sprtText;
	
	public void ShowPercentage(float percentage)
	{
		sprtText.text = ((int)(percentage * 100)) + "/80%";
	}
}
