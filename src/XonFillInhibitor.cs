/*
 * Objects register in a shared static list and track the tile spot under them. Inhibited reports
 * whether any inhibitor that allows inhibiting currently stands on a given spot, so fill code can
 * test a spot against every inhibitor. The spot is looked up again only when the transform has
 * moved.
 */
using UnityEngine;

using TiledGame;
using System.Collections.Generic;

public class XonFillInhibitor : MonoBehaviour {

    /// <summary>
    /// Shared by all instances; created by the first Awake and pruned in OnDestroy.
    /// </summary>
    public static List<XonFillInhibitor> inhibitors;

    public bool allowInhibit;

    protected Vector3 lastPos;

    protected Transform myTransform;

    protected TileSpot currentSpot;

    void Awake()
    {
        if (inhibitors == null)
            inhibitors = new List<XonFillInhibitor>();

        inhibitors.Add(this);

        allowInhibit = true;

        myTransform = transform;
    }

    public static bool Inhibited(TileSpot spot)
    {
        if (inhibitors != null)
        {
            foreach (XonFillInhibitor inhibitor in inhibitors)
            {
                // Spots are compared by reference, so the caller must pass the same TileSpot
                // object that the field returns.
                if ((inhibitor.allowInhibit) && (inhibitor.currentSpot == spot))
                {
                    return true;
                }
            }
        }

        return false;
    }

    void OnDestroy()
    {
        inhibitors.Remove(this);
    }
	
	void Update () {
        // lastPos starts at the zero vector, so an object that sits at the world origin keeps a
        // null currentSpot until it moves.
        if (lastPos != myTransform.position)
        {
            lastPos = myTransform.position;

            currentSpot = XonGame.field.GetTileWorld(myTransform.position.x, myTransform.position.y);
        }
	}

}
