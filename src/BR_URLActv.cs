/*
 * After the base activation completes, opens the game singleton's homepage URL with
 * Application.OpenURL.
 */
using UnityEngine;

public class BR_URLActv : Buttons2D.Button2DR_Activator 
{
	protected override void OnActivationComplete( Activators.Activator activator )
	{
		base.OnActivationComplete( activator );
		Application.OpenURL( TelroNorGame.instance.Homepage_URL );
	}
}
