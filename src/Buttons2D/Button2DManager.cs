using UnityEngine;
using System.Collections.Generic;

namespace Buttons2D {
    /// <summary>
    /// This class will track mouse input (and touch input) globally.  It looks at all the buttons it knows about
    /// and checks their state with the mouse position.
    /// </summary>
	public class Button2DManager : MonoBehaviour {

		/// <summary>
		/// Single instance; extra managers destroy themselves in Awake.
		/// </summary>
		public static Button2DManager manager;

		public static List<Button2D> buttons;
		/// <summary>
		/// Changes are queued and applied at the start of each update, so the list is never changed
		/// in the middle of a loop over it.
		/// </summary>
		protected static List<Button2D> addButtons;
		protected static List<Button2D> removeButtons;
		
        // This should be set to true by other scripts who need to prevent input.
        // All scripts should check to see if this is true before allowing inputs
		public bool lockInput = false;

        public float buttonClickTimeOut;

        public List<Vector2> mousePos;

        protected List<Button2D> checkButtons;

        protected List<Camera> checkCameras;


        void Awake() {

            // Manage self as a singleton
            if(manager == null) {
                manager = this;
                // Kept across scene loads; cameras are found again on each level load.
                DontDestroyOnLoad(gameObject);

                mousePos = new List<Vector2>();

                if(buttons == null) {
					buttons = new List<Button2D>();
				}
				if(addButtons == null) {
					addButtons = new List<Button2D>();
				}
				if(removeButtons == null) {
					removeButtons = new List<Button2D>();
				}

                ReinitCheckCameras();

            } else {
                Destroy(gameObject);
            }
        }

		public static void AddButton(Button2D button) {

			if(addButtons == null) {
				addButtons = new List<Button2D>();
			}
			if(buttons == null) {
				buttons = new List<Button2D>();
			}

			// Ignores buttons already queued or registered; a queued removal is taken back.
			if(!addButtons.Contains(button) && !buttons.Contains(button)) {
				addButtons.Add(button);
			}
			if(removeButtons != null) {
				removeButtons.Remove(button);
			}
		}
	
		public static void RemoveButton(Button2D button) {

			if(removeButtons == null) {
				removeButtons = new List<Button2D>();
			}
			if(buttons == null) {
				buttons = new List<Button2D>();
			}

			if(!removeButtons.Contains(button)) {
				removeButtons.Add(button);
			}
		}

        /// <summary>
        /// Uses the static manager, so one must exist already.
        /// </summary>
        public static void LockInput() {
            manager.lockInput = true;
        }

        public static void UnlockInput() {
            manager.lockInput = false;
        }

        void OnLevelWasLoaded(int level) {
            ReinitCheckCameras();
        }

        protected void ReinitCheckCameras() {

            checkCameras = new List<Camera>();

            // Input is tested against every camera in the scene, found once per load; cameras
            // added later are missed.
            Camera[] allCameras = FindObjectsOfType<Camera>();
            for(int a = 0; a < allCameras.Length; a++) {
                checkCameras.Add(allCameras[a]);
            }
        }

		void Update() {
            UpdateButtonInput();
		}

        protected void UpdateButtonInput() {
            
            // Add and/or remove buttons
            AddRemoveButtons();

            // Buttons are still added and removed while input is locked.
            if(!lockInput) {
            
                PlatformType platform = GameUtility.GetPlatform();

                switch(platform) {
                    // PC MODE
                    case PlatformType.PC:
                        PCInput();
                    break;

                    // MOBILE MODE
                    case PlatformType.Mobile:
                        TouchInput();
                    break;
                }
            }
        }

        protected void PCInput() {

            // One world point for each live camera; the slider uses the first.
            mousePos = new List<Vector2>();

            for(int a = 0; a < checkCameras.Count; a++) {
                if(checkCameras[a] != null) {
                    mousePos.Add(checkCameras[a].ScreenToWorldPoint(Input.mousePosition));
                }
            }
            
            // Check to see which button the mouse position touches
            checkButtons = new List<Button2D>();
            // Only the deepest overlapping depth is kept; a deeper hit clears the buttons found
            // before it.
            int chosenCollisionDepth = int.MinValue;

            for(int a = 0; a < buttons.Count; a++) {
                Button2D button = buttons[a];

                // Null Collider or inactive buttons are not an issue
                if(button.buttonCollider != null && button.gameObject.activeSelf && button.collisionDepth >= chosenCollisionDepth) {

                    // See if the point is in the button
                    for(int b = 0; b < mousePos.Count; b++) {
                        if(button.buttonCollider.OverlapPoint(mousePos[b])) {
                            if(button.collisionDepth > chosenCollisionDepth) {
                                checkButtons = new List<Button2D>();
                                chosenCollisionDepth = button.collisionDepth;
                            }
                            checkButtons.Add(button);
                            // Counts a button at most once even if several cameras hit it.
                            break;
                        }
                    }
                }

                // Mouse up reaches every button, even ones not under the pointer, so a press that
                // was dragged off still ends.
                if(Input.GetMouseButtonUp(0)) {
                    button.LeftClickedUp();
                }
                if(Input.GetMouseButtonUp(1)) {
                    button.RightClickedUp();
                }
            }

            // Go through checkButtons and do hover overs and clicks downs as necessary
            for(int a = 0; a < checkButtons.Count; a++) {
                Button2D button = checkButtons[a];

                button.HoverOver();
                if(Input.GetMouseButtonDown(0)) {
                    button.LeftClickedDown();
                }
                if(Input.GetMouseButtonDown(1)) {
                    button.RightClickedDown();
                }
            }
        }

        protected void TouchInput() {
            
            // Check all touches for button input
            foreach (Touch touch in Input.touches) {
                
                List<Vector2> touchPositions = new List<Vector2>();

                for(int a = 0; a < checkCameras.Count; a++) {
                    if(checkCameras[a] != null) {
                        touchPositions.Add(checkCameras[a].ScreenToWorldPoint(touch.position));
                    }
                }

                // Check to see which button the touch position touches
                checkButtons = new List<Button2D>();
                int chosenCollisionDepth = int.MinValue;

                for(int a = 0; a < buttons.Count; a++) {
                    Button2D button = buttons[a];

                    // Null Collider or inactive buttons are not an issue
                    if(button.buttonCollider != null && button.gameObject.activeSelf && button.collisionDepth >= chosenCollisionDepth) {

                        // See if the point is in the button
                        for(int b = 0; b < touchPositions.Count; b++) {
                            if(button.buttonCollider.OverlapPoint(touchPositions[b])) {
                                if(button.collisionDepth > chosenCollisionDepth) {
                                    checkButtons = new List<Button2D>();
                                    chosenCollisionDepth = button.collisionDepth;
                                }
                                checkButtons.Add(button);
                                break;
                            }
                        }
                    }
                }
                
                // Go through checkButtons and do hover overs and clicks downs as necessary
                for(int a = 0; a < checkButtons.Count; a++) {
                    Button2D button = checkButtons[a];

                    button.HoverTouchOver(touch);
                    if(touch.phase == TouchPhase.Began) {
                        button.TouchDown(touch);
                    }
                    if(touch.phase == TouchPhase.Ended) {
                        // A touch lift only reaches buttons still under the finger.
                        button.TouchUp(touch);
                    }

                    // Keeps the stored touch up to date for sliders and scroll fields.
                    button.UpdateTouch(touch);
                }
            }
        }

        protected void AddRemoveButtons() {
			
            // Add new buttons
            if(addButtons.Count > 0) {
                foreach(Button2D button in addButtons) {
                    buttons.Add(button);
                }
				addButtons = new List<Button2D>();
            }

			// Remove old buttons
			if(removeButtons.Count > 0) {
				foreach(Button2D button in removeButtons) {
					buttons.Remove(button);
				}
				removeButtons = new List<Button2D>();
			}
        }
	}
}
