/*
 * Loads the scene at the configured build index as soon as it starts.
 */
using UnityEngine;

public class StartLoadScene : MonoBehaviour
{
    public int sceneIndex;

	void Start ()
    {
        Application.LoadLevel(sceneIndex);
	}
}
