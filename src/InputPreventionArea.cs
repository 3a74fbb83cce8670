/*
 * Each instance joins a shared static list on Awake and leaves it on destroy, so the list tracks
 * the areas that exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputPreventionArea : MonoBehaviour
{
    public static List<InputPreventionArea> areas;

    public Collider2D preventionArea;

    void Awake()
    {
        if (areas == null)
        {
            areas = new List<InputPreventionArea>();
        }

        areas.Add(this);
    }

    void OnDestroy()
    {
        areas.Remove(this);
    }
}
