/*
 * Keeps the input state of one 2D button and passes each state change on to its registered
 * response components. The manager calls HoverOver or HoverTouchOver on every frame the pointer
 * lies over the button, along with the press and release methods. This component's Update counts
 * the hover down, so the button unhovers soon after those calls stop, and it drops a held click
 * after a timeout. A locked button or an inactive object ignores input, and while global input is
 * locked, Update does nothing. Responses are notified in list order, and null entries are skipped.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The bulk of the button functionality.
/// This should be used in tandem with a collider of some sort, but regardless you need to use the
/// button functions to modify from other classes.
/// This class will use the collider to keep track of mouse clicks and other functionality.
/// </summary>
namespace Buttons2D {
    public class Button2D : MonoBehaviour {

		/// <summary>
		/// When true, losing hover also drops a held click or touch, so a later release sends no
		/// click-up.
		/// </summary>
		public bool stopOnHoverOff = true;
        public bool useClickTimeOut = true;

        /// <summary>
        /// Filled in Awake with the first Collider2D on this object or its children; the manager
        /// skips buttons where it is null.
        /// </summary>
        [HideInInspector]
        public Collider2D buttonCollider;
        /// <summary>
        /// Among overlapping buttons, the manager keeps only those with the highest depth.
        /// </summary>
        public int collisionDepth = 0;
        
        protected Touch currentTouch;
        protected bool touchDown = false;
        
		protected List<Button2DResponse> responses;

        protected bool lockedButton = false;
        /// <summary>
        /// Frames of hover left; HoverOver sets it to 2, and any value above 0 counts as hovered.
        /// </summary>
        protected int hoveringOver = 0;
        protected bool clickedDown = false;

        /// <summary>
        /// Seconds left before a held click is dropped; it counts down only while clickedDown is
        /// set.
        /// </summary>
        protected float buttonClickTimeOut = 0;

        public Touch touch {
            get { return currentTouch; }
        }

        public bool isTouchedDown {
            get { return touchDown; }
        }

        /// <summary>
        /// The setter goes through LockButton or UnlockButton, so responses are told only about
        /// real changes.
        /// </summary>
        public bool locked {
            get { return lockedButton; }
            set {
                if(value) {
                    LockButton();
                } else {
                    UnlockButton();
                }
            }
        }

        public bool hoverOver {
            get { return hoveringOver > 0; }
        }

        public bool clicked {
            get { return clickedDown; }
        }

        /// <summary>
        /// activeSelf reflects only this object's own flag, not its parents'.
        /// </summary>
        protected bool inputPrevented {
            get { return !gameObject.activeSelf || locked; }
        }

        void Awake() {
            ButtonAwake();
        }

        protected void ButtonAwake() {
            buttonCollider = gameObject.GetComponentInChildren<Collider2D>();

            // The manager queues the button and adds it on its next Update.
            Button2DManager.AddButton(this);

            // AddResponse may already have created the list if it ran before this Awake.
            if(responses == null) {
                responses = new List<Button2DResponse>();
            }
        }

        void OnDestroy() {
            ButtonDestroy();
        }

        protected void ButtonDestroy() {
            Button2DManager.RemoveButton(this);
        }

        void Update() {
            ButtonUpdate();
        }

        protected void ButtonUpdate() {

            // While the inputs are locked, we don't want to doublecheck hover updates
            if(Button2DManager.manager.lockInput) { return; }

            // Each call to HoverOver sets 2 and each Update subtracts 1, so hover ends after two
            // updates without a renewal.
            if(hoveringOver > 0) {
                hoveringOver--;
                if(hoveringOver <= 0) {
                    if(stopOnHoverOff) {
                        clickedDown = false;
                        touchDown = false;
                    }
                    OnHoverOff();
                }
            }

			// Example: with a manager timeout of 0.5 s, a click held longer is cleared without
			// OnLeftClickUp, and releasing afterwards does nothing because clickedDown is false.
			if(clickedDown && buttonClickTimeOut > 0) {
				buttonClickTimeOut -= Time.deltaTime;
				if(buttonClickTimeOut <= 0) {
					touchDown = false;
					clickedDown = false;
				}
			}
        }

		public void AddResponse(Button2DResponse response) {
			if(responses == null) {
				responses = new List<Button2DResponse>();
			}

			// Duplicates are ignored, so each response hears each event once.
			if(!responses.Contains(response)) {
				responses.Add(response);
			}
		}

        public void RemoveResponse(Button2DResponse response) {
            if(responses.Contains(response)) {
                responses.Remove(response);
            }
        }

        public void LockButton() {
            
            if(!lockedButton) {
                lockedButton = true;
                OnLock();
            }
        }

        public void UnlockButton() {

            if(lockedButton) {
                lockedButton = false;
                OnUnlock();
            }
        }

        public void HoverOver() {

            if(inputPrevented) { return; }

            bool notHoveredBefore = hoveringOver <= 0;

            // Set to 2 rather than 1 so the button's own decrement in the same frame still leaves
            // it hovered.
            hoveringOver = 2;

            // If previously not hovering, inform of hover over
            if(notHoveredBefore) {
                OnHover();
            }
        }

        public void HoverTouchOver(Touch t) {
        
            if(inputPrevented) { return; }

            // An existing touch might be considered but doesn't need a new hover
            if(touchDown && t.fingerId != currentTouch.fingerId) { return; }

            bool notHoveredBefore = hoveringOver <= 0;

            hoveringOver = 2;

            // If previously not hovering, inform of hover over
            if(notHoveredBefore) {
                OnHover();
            }
        }

        public void TouchDown(Touch t) {

            if(inputPrevented) { return; }

            // Only the first touch is tracked; other fingers are ignored until it lifts.
            if(!touchDown) {
                currentTouch = t;
                touchDown = true;
                clickedDown = true;
                // With the timeout disabled, the countdown keeps its old value, which is 0 unless
                // a timed click set it earlier.
                if(useClickTimeOut) {
				    buttonClickTimeOut = Button2DManager.manager.buttonClickTimeOut;
                }
                OnLeftClick();
            }
        }

        /// <summary>
        /// No lock or touchDown check, so the stored touch keeps a fresh position and delta for
        /// readers such as sliders.
        /// </summary>
        public void UpdateTouch(Touch t) {
            if(currentTouch.fingerId == t.fingerId) {
                currentTouch = t;
            }
        }

        public void TouchUp(Touch t) {

            if(inputPrevented) { return; }

            // can't track down lift unless it was originally down
            if(touchDown && t.fingerId == currentTouch.fingerId) {
                touchDown = false;
                clickedDown = false;
                // Zeroed so Update does not send a second OnHoverOff after the one sent just
                // below.
                hoveringOver = 0;

                OnLeftClickUp();
                OnHoverOff();
            }
        }

        /// <summary>
        /// Unlike TouchDown, there is no guard against repeats; the manager calls this only on the
        /// frame the mouse button goes down.
        /// </summary>
        public void LeftClickedDown() {

            if(inputPrevented) { return; }

            if(useClickTimeOut) {
				buttonClickTimeOut = Button2DManager.manager.buttonClickTimeOut;
            }
            clickedDown = true;
            OnLeftClick();
        }

        public void LeftClickedUp() {

            if(inputPrevented) { return; }

            // A release counts only if the press is still held, meaning it did not time out and
            // was not cleared by hover-off.
            if(clickedDown) {
                clickedDown = false;
                OnLeftClickUp();
            }
        }

        public void RightClickedDown() {

            if(inputPrevented) { return; }

            if(useClickTimeOut) {
				buttonClickTimeOut = Button2DManager.manager.buttonClickTimeOut;
            }
            clickedDown = true;
            OnRightClick();
        }

        public void RightClickedUp() {

            if(inputPrevented) { return; }

            if(clickedDown) {
                clickedDown = false;
                OnRightClickUp();
            }
        }

        /// <summary>
        /// Sends only the release event, which is what click-up responses act on; it checks the
        /// lock but not whether the object is active.
        /// </summary>
        public void OnKeyTrigger() {
            if(!locked) {
                OnLeftClickUp();
            }
        }

        protected void OnLock() {

			// Lock changes can come through the property before Awake creates the list.
			if(responses == null) { return; }
			
            // Inform responses
            for(int a = 0; a < responses.Count; a++) {
                Button2DResponse response = responses[a];
                if(response != null) {
                    response.OnLock();
                }
            }
        }

        protected void OnUnlock() {

			if(responses == null) { return; }
			
            // Inform responses
            for(int a = 0; a < responses.Count; a++) {
                Button2DResponse response = responses[a];
                if(response != null) {
                    response.OnUnlock();
                }
            }
        }

        protected void OnHover() {

			if(responses == null) { return; }
			
            // Inform responses
            for(int a = 0; a < responses.Count; a++) {
                Button2DResponse response = responses[a];
                if(response != null) {
                    response.OnHover();
                }
            }
        }

        protected void OnHoverOff() {

			if(responses == null) { return; }
			
            // Inform responses
            for(int a = 0; a < responses.Count; a++) {
                Button2DResponse response = responses[a];
                if(response != null) {
                    response.OnHoverOff();
                }
            }
        }

        protected void OnLeftClick() {

			if(responses == null) { return; }
			
            // Inform responses
            for(int a = 0; a < responses.Count; a++) {
                Button2DResponse response = responses[a];
                if(response != null) {
                    response.OnLeftClick();
                }
            }
        }

        protected void OnLeftClickUp() {

			if(responses == null) { return; }
			
            // Inform responses
            for(int a = 0; a < responses.Count; a++) {
                Button2DResponse response = responses[a];
                if(response != null) {
                    response.OnLeftClickUp();
                }
            }
        }
	
        protected void OnRightClick() {

			if(responses == null) { return; }
			
            // Inform responses
            for(int a = 0; a < responses.Count; a++) {
                Button2DResponse response = responses[a];
                if(response != null) {
                    response.OnRightClick();
                }
            }
        }

        protected void OnRightClickUp() {

			if(responses == null) { return; }
			
            // Inform responses
            for(int a = 0; a < responses.Count; a++) {
                Button2DResponse response = responses[a];
                if(response != null) {
                    response.OnRightClickUp();
                }
            }
        }
    }
}
