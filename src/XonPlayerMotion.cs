/*
 * Tile-snapped player movement that lays a line while the player is off solid ground. Entering a
 * non-solid tile starts a line. Each non-solid tile the player leaves becomes a creation tile,
 * linked to the tile before it with matching directions. Reaching a solid tile completes the line:
 * it goes to the room filler and its tiles turn solid. Stepping back onto the line kills the
 * player and removes it. A creation sound fades in while drawing and fades out otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
using TiledGame;

public class XonPlayerMotion : TileSnapMotion
{
    protected bool creatingLine;
    protected XonPlayer player;
    public XonCreationTile creationTile;
    public BaseTile solidTile;
    public TileSpot lastSpot;
    /// <summary>
    /// Spots in the order they were drawn; null whenever no line is active.
    /// </summary>
    public List<TileSpot> creationLine;
    protected direction inputDirection;
    public GameSounds.GameSoundAdjustor creationSound;
    public float volumeAdjustSpeed;
    /// <summary>
    /// Inspector volume captured in Awake; the live volume starts at zero and fades toward this
    /// value while a line is being drawn.
    /// </summary>
    protected float originalCreationVolume;
    public GameSounds.GameSound lineCompleteSound;

    void Awake()
    {
        PlayerMotionAwake();
    }

    protected void PlayerMotionAwake()
    {
        TileSnapAwake();

        player = gameObject.GetComponent<XonPlayer>();

        if (creationSound != null)
        {
            originalCreationVolume = creationSound.audio.volume;

            creationSound.InitializeAudioSource();

            // The sound starts silent, and CreationSoundUpdate raises originalVol toward
            // originalCreationVolume.
            creationSound.audio.volume = 0;
            creationSound.originalVol = 0;
        }
    }

    public void EndMotion()
    {
        EndCreatingLine();

        desiredDirection = direction.none;
        inputDirection = direction.none;
    }

    public override void ResetAtPosition(int x, int y)
    {
        base.ResetAtPosition(x, y);

        inputDirection = direction.none;
    }

    public override void SetDirection(direction dir)
    {
        if (player.isDead)
            return;

        // The raw input is stored even when it is rejected below, so MoveCompleted can tell
        // whether the player still holds the current heading.
        inputDirection = dir;

        if (creatingLine)
        {
            // While drawing, releasing input or reversing straight back onto the line is ignored
            // and the player keeps moving; for example, while moving left, pressing right leaves
            // desiredDirection at left.
            if ((dir == direction.none) ||
                ((currentDirection == direction.left) && (dir == direction.right)) ||
                ((currentDirection == direction.up) && (dir == direction.down)) ||
                 ((currentDirection == direction.right) && (dir == direction.left)) ||
                  ((currentDirection == direction.down) && (dir == direction.up)))
            return;
        }

        desiredDirection = dir;
    }

    protected override bool MovementAllowed()
    {
        return !XonGame.game.paused;
    }

    public override void LeavingOldTile(TileSpot oldTile)
    {
        // Only non-solid spots join the line. lastSpot is updated for every tile, solid or not, so
        // the first line tile's previousDir points back to the solid tile the player came from.
        if ((creatingLine) && (!oldTile.solid))
        {
            XonCreationTile prevToTile = null;

            // The current last line tile is read before SetTile because it is the tile the new one
            // links back to.
            if (creationLine.Count > 0)
                prevToTile = creationLine[creationLine.Count - 1].occupiedBy as XonCreationTile;

            oldTile.SetTile(creationTile);

            XonCreationTile oldCreationTile = oldTile.occupiedBy as XonCreationTile;

            direction prevDir = direction.none;

            if (lastSpot != null)
            {
                // previousDir names the side the player came from; for example, lastSpot at (3,5)
                // and oldTile at (4,5) gives left. If both x and y differed, the later checks
                // would win.
                if (lastSpot.iX < oldTile.iX)
                    prevDir = direction.left;

                if (lastSpot.iY < oldTile.iY)
                    prevDir = direction.up;

                if (lastSpot.iX > oldTile.iX)
                    prevDir = direction.right;

                if (lastSpot.iY > oldTile.iY)
                    prevDir = direction.down;

                oldCreationTile.previousDir = prevDir;
            }

            if (prevToTile != null)
            {
                oldCreationTile.previous = prevToTile;
                prevToTile.next = oldCreationTile;

                // The earlier tile's nextDir is the opposite of this tile's previousDir; for
                // example, if the new tile was entered from the left, the earlier tile's next lies
                // to its right.
                switch (prevDir)
                {
                    case direction.left:
                        prevToTile.nextDir = direction.right;
                        break;
                    case direction.up:
                        prevToTile.nextDir = direction.down;
                        break;
                    case direction.right:
                        prevToTile.nextDir = direction.left;
                        break;
                    case direction.down:
                        prevToTile.nextDir = direction.up;
                        break;
                }
            }

            creationLine.Add(oldTile);

            // A non-looping sound replays once per tile laid; a looping sound is started once in
            // StartCreatingLine instead.
            if ((creationSound != null) && (!creationSound.audioSource.loop))
                creationSound.audioSource.Play();
        }

        lastSpot = oldTile;
    }

    public override void EnteringNewTile(TileSpot newSpot)
    {
        base.EnteringNewTile(newSpot);

        // The first non-solid tile starts the line, but that tile is added only when the player
        // leaves it, in LeavingOldTile.
        if ((!creatingLine) && (!newSpot.solid))
        {
            StartCreatingLine();
        }

        // Stepping onto a spot already in the line counts as crossing it: the player dies and the
        // drawn tiles are removed.
        if ((creatingLine) && (creationLine.Contains(newSpot)))
        {
            player.Death();
            EndCreatingLine();
        }
    }

    protected void StartCreatingLine()
    {
        creatingLine = true;

        creationLine = new List<TileSpot>();

        if ((creationSound != null) && (creationSound.audioSource.loop))
            creationSound.audioSource.Play();
    }

    protected void CompleteCreatingLine()
    {
        XonGame.roomFiller.StartFillRoom(creationLine, solidTile);

        foreach (TileSpot eTile in creationLine)
        {
            // Every line tile turns solid after the filler is started with the same list.
            eTile.SetTile(solidTile);
        }

        creatingLine = false;
        creationLine = null;

        if (lineCompleteSound != null)
            lineCompleteSound.Play();
    }

    public void EndCreatingLine()
    {
        if (creatingLine)
        {
            // Removes every tile laid so far and drops the list; nothing changes if no line is
            // active.
            foreach (TileSpot eTile in creationLine)
            {
                eTile.RemoveTile();
            }

            creatingLine = false;
            creationLine = null;
        }
    }

    public override void MoveCompleted()
    {
        // Arriving on solid ground with an active line completes it. If the held input no longer
        // matches the heading, desiredDirection is cleared so the player does not carry on across
        // the solid area.
        if ((creatingLine) && (targetSpot.solid))
        {
            if (inputDirection != desiredDirection)
                desiredDirection = direction.none;

            CompleteCreatingLine();
        }
    }

    void Update()
    {
        SnapMotionUpdate();
        CreationSoundUpdate();
    }

    protected void CreationSoundUpdate()
    {
        if (creationSound != null)
        {
            // The volume ramps by volumeAdjustSpeed per second; for example, a speed of 2 with a
            // target of 0.5 reaches full volume in 0.25 s. Pausing also makes the sound fade out.
            if ((creatingLine) && (!XonGame.game.paused))
            {
                if (creationSound.originalVol < originalCreationVolume)
                {
                    creationSound.originalVol = Mathf.Min(creationSound.originalVol + (volumeAdjustSpeed * Time.deltaTime), originalCreationVolume);
                }
            }
            else
            {
                if (creationSound.originalVol > 0)
                {
                    creationSound.originalVol = Mathf.Max(creationSound.originalVol - (volumeAdjustSpeed * Time.deltaTime), 0);

                    // The source is stopped only once it is fully faded and no line is active, so
                    // pausing mid-line fades it to zero but leaves it playing.
                    if ((creationSound.originalVol <= 0) && (!creatingLine))
                        creationSound.audioSource.Stop();
                }
            }
        }
    }
}
