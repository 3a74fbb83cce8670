/*
 * Moves this object toward one of a list of point transforms, chosen by the activation index, in
 * world or local coordinates, with any axis optionally held still. Start snaps the object to the
 * first point. Each activation records the previous and new targets. While the inherited
 * activating flag is set, FixedUpdate steps toward the target at moveSpeed. Coming within 0.1
 * units fires activateOnMovingDone and completes; an out-of-range index completes at once, and a
 * zero speed jumps straight to the point. Cancelling restores the previous target and resumes
 * moving toward it.
 */
using UnityEngine;
using System.Collections.Generic;

using Activators;

namespace Activators {
public class Act_Move : Activator {

    public float moveSpeed;
    public bool moveLocally;

    public bool moveX = true;
    public bool moveY = true;
    public bool moveZ = true;

    /// <summary>
    /// Targets addressed by activation index; only each point's position, or localPosition when
    /// moveLocally is set, is read.
    /// </summary>
    public List<Transform> movePoints;

    protected Transform myTransform;

    // int targetMove and int previousTargetMove
    // to make sure things are cancelled and redone properly
    protected int previousTargetMove = -1;
    /// <summary>
    /// -1 means no target; OnComplete resets it to -1, which makes MoveUpdate clear activating.
    /// </summary>
    protected int targetMove = -1;

    public Activation activateOnMovingDone;

    void Awake() {
        myTransform = transform;
    }

    void Start() {
        // Instant Move to beginning
        InstantMove(0);
    }

    protected override void OnActivate(int activationIndex) {
        
        // The old target is kept so OnCancel can return to it.
        previousTargetMove = targetMove;
        targetMove = activationIndex;

        // Too high of a number or too low will just instantly complete
        if(targetMove < 0 || targetMove >= movePoints.Count) {
            Complete();
        } else if(moveSpeed == 0) {
            // With zero speed, MoveTowards would never advance, so the move is done at once;
            // InstantMove also calls Complete.
            InstantMove(targetMove);
        }
    }

    /// <summary>
    /// Snaps to the point, keeping disabled axes at their current values, and calls Complete even
    /// when the index is out of range, as happens when Start runs on an empty list.
    /// </summary>
    protected void InstantMove(int moveIndex) {

        if(moveIndex >= 0 && moveIndex < movePoints.Count) {
            Vector3 movePos = movePoints[moveIndex].position;
            Vector3 currentPos = myTransform.position;

            if(moveLocally) {
                movePos = movePoints[moveIndex].localPosition;
                currentPos = myTransform.localPosition;
            }

            // Copying the current coordinate onto the goal leaves that axis where it is.
            if(!moveX) {
                movePos.x = currentPos.x;
            }
            if(!moveY) {
                movePos.y = currentPos.y;
            }
            if(!moveZ) {
                movePos.z = currentPos.z;
            }

            if(!moveLocally) {
                myTransform.position = movePos;
            } else {
                myTransform.localPosition = movePos;
            }
        }
        Complete();
    }

    protected override void OnComplete() {
        // Up front in case something happens during completion
        // that activatos again...
        targetMove = -1;
    }

    /// <summary>
    /// Acts only if the cancelled activation changed the target; it then goes back to the previous
    /// target and sets activating again so MoveUpdate resumes toward it, while a previous target of
    /// -1 leaves activating alone.
    /// </summary>
    protected override void OnCancel() {
        
        if(targetMove != previousTargetMove) {
            targetMove = previousTargetMove;

            // Reset moving
            if(targetMove >= 0 && targetMove < movePoints.Count) {
                activating = true;
            }
        }
        
    }

    /// <summary>
    /// Runs on the physics step, matching the Time.fixedDeltaTime used for the step size.
    /// </summary>
    void FixedUpdate() {

        MoveUpdate();
    }

    protected void MoveUpdate() {

        if(activating) {
            if(targetMove >= 0 && targetMove < movePoints.Count) {
                Vector3 moveGoal = movePoints[targetMove].position;
                Vector3 currentPos = myTransform.position;

                if(moveLocally) {
                    moveGoal = movePoints[targetMove].localPosition;
                    currentPos = myTransform.localPosition;
                }

                if(!moveX) {
                    moveGoal.x = currentPos.x;
                }
                if(!moveY) {
                    moveGoal.y = currentPos.y;
                }
                if(!moveZ) {
                    moveGoal.z = currentPos.z;
                }

                // Movement
                Vector3 sqr = (currentPos - moveGoal);
                // Squared distance avoids a square root; a threshold of 0.01 squared units is a
                // 0.1-unit radius.
                float sqrMag = sqr.sqrMagnitude;
                if(sqrMag > 0.01f) {
                    // For example, moveSpeed 2 with a 0.02 s fixed step moves at most 0.04 units
                    // per step.
                    currentPos = Vector3.MoveTowards(currentPos, moveGoal, moveSpeed * Time.fixedDeltaTime);
                }

                // If crossed next target, complete
                sqr = (currentPos - moveGoal);
                sqrMag = sqr.sqrMagnitude;
                // The distance is checked again after the step, so arrival snaps to the goal and
                // completes in the same step.
                if(sqrMag <= 0.01f) {
                    currentPos = moveGoal;
                    // Fired with no callback before Complete, so this object does not wait for it.
                    activateOnMovingDone.Activate(null);
                    Complete();
                }

                if(!moveLocally) {
                    myTransform.position = currentPos;
                } else {
                    myTransform.localPosition = currentPos;
                }

            } else {
                // No valid target, for example -1 after completion, so updates stop until the next
                // activation.
                activating = false;
            }
        }
    }
}
}
