/*
 * Drives a splash scene: starts listed animators by index and can enable a dark overlay. On exit
 * it runs quitSceneActivation and loads scene sceneIndex only once that activation reports
 * completion.
 */
using UnityEngine;
using System.Collections.Generic;

public class SplashScreenScr : MonoBehaviour {
	
	public List<Animator> animators;
	public int sceneIndex;

	public Activators.Activation quitSceneActivation;

	public SpriteRenderer darkHax;
	
	public void CallAnimation(int i)
	{
		if(i >= 0 && i < animators.Count)
		{
	    	animators[i].SetBool("StartAnim", true);
		}
	}

	public void ExitSplashScreen()
	{
		quitSceneActivation.Activate(OnQuitDone);
	}

	public void EternalDarkness()
	{
		darkHax.enabled = true;
	}

	protected void OnQuitDone(Activators.Activator act)
	{
        Application.LoadLevel(sceneIndex);
	}
}
