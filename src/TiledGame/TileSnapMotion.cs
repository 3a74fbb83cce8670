using UnityEngine;

namespace TiledGame
{
    /// <summary>
    /// Moves its object from spot centre to spot centre of the TiledField. At each centre it turns to
    /// desiredDirection, and stands when that is none or leads off the field. Subclasses call
    /// TileSnapAwake from Awake and SnapMotionUpdate from Update.
    /// </summary>
    public class TileSnapMotion : MonoBehaviour
    {
        /// <summary>
        /// World units (tiles) per second.
        /// </summary>
        public float speed;
        public float speedMultiplier = 1;

        /// <summary>
        /// The spot being moved to, or the spot stood on.
        /// </summary>
        public TileSpot targetSpot;
        public direction currentDirection;
        protected direction desiredDirection;
        protected bool moving;
        protected Transform myTransform;

        protected void TileSnapAwake()
        {
            myTransform = transform;
        }

        /// <summary>
        /// Puts the mover on spot (x, y), standing, with no direction queued.
        /// </summary>
        public virtual void ResetAtPosition(int x, int y)
        {
            PlaceOn(FindObjectOfType<TiledField>().GetTile(x, y));
        }

        protected void PlaceOn(TileSpot spot)
        {
            targetSpot = spot;
            myTransform.position = new Vector3(spot.x, spot.y, myTransform.position.z);
            moving = false;
            currentDirection = direction.none;
            desiredDirection = direction.none;
        }

        public virtual void SetDirection(direction dir)
        {
            desiredDirection = dir;
        }

        protected virtual bool MovementAllowed()
        {
            return true;
        }

        /// <summary>
        /// Called as the mover sets off from oldTile, before EnteringNewTile.
        /// </summary>
        public virtual void LeavingOldTile(TileSpot oldTile)
        {
        }

        /// <summary>
        /// Called as the mover sets off towards newSpot, which is already targetSpot.
        /// </summary>
        public virtual void EnteringNewTile(TileSpot newSpot)
        {
        }

        /// <summary>
        /// Called when the mover arrives at targetSpot's centre, before it turns.
        /// </summary>
        public virtual void MoveCompleted()
        {
        }

        /// <summary>
        /// Covers speed * speedMultiplier * deltaTime along the grid, carrying leftover distance into
        /// the next step. The first call snaps the mover to the spot under it.
        /// </summary>
        protected void SnapMotionUpdate()
        {
            if (targetSpot == null)
                PlaceOn(FindObjectOfType<TiledField>().GetTileWorld(myTransform.position.x, myTransform.position.y));

            if (!MovementAllowed())
                return;

            float step = speed * speedMultiplier * Time.deltaTime;

            while (step > 0)
            {
                if (!moving)
                {
                    TileSpot next = NextSpot(desiredDirection);

                    if (next == null)
                    {
                        currentDirection = direction.none;
                        return;
                    }

                    TileSpot oldSpot = targetSpot;

                    currentDirection = desiredDirection;
                    targetSpot = next;
                    moving = true;

                    LeavingOldTile(oldSpot);
                    EnteringNewTile(next);
                }

                Vector3 pos = myTransform.position;
                Vector3 target = new Vector3(targetSpot.x, targetSpot.y, pos.z);
                float dist = Vector3.Distance(pos, target);

                myTransform.position = Vector3.MoveTowards(pos, target, step);
                step -= dist;

                if (step >= 0)
                {
                    moving = false;
                    MoveCompleted();
                }
            }
        }

        /// <summary>
        /// The spot next to targetSpot in dir; null for none or off the field.
        /// </summary>
        protected TileSpot NextSpot(direction dir)
        {
            switch (dir)
            {
                case direction.left:
                    return targetSpot.field.GetTile(targetSpot.iX - 1, targetSpot.iY);
                case direction.right:
                    return targetSpot.field.GetTile(targetSpot.iX + 1, targetSpot.iY);
                case direction.up:
                    return targetSpot.field.GetTile(targetSpot.iX, targetSpot.iY - 1);
                case direction.down:
                    return targetSpot.field.GetTile(targetSpot.iX, targetSpot.iY + 1);
            }

            return null;
        }
    }
}
