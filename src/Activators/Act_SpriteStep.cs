/*
 * Cycles a sprite renderer through a sprite list: activation index 1 steps forward and -1 steps
 * back, both wrapping around, and every activation completes at once. On mobile, a separate sprite
 * list is used, and among enableOnIndexMobileOnly only the object at the current index stays
 * active. On other platforms, Start switches all of those objects off.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Activators {
	public class Act_SpriteStep : Activator {

        public SpriteRenderer targetRenderer;
        public List<Sprite> sprites;

        public List<Sprite> spritesMobile;

        /// <summary>
        /// One index serves whichever list the platform selects, so both lists are expected to hold
        /// matching steps.
        /// </summary>
        protected int currentIndex = 0;

        public GameObject[] enableOnIndexMobileOnly;

        void Start() {
            // sprites[0] is read even on mobile, so the desktop list must not be empty.
            targetRenderer.sprite = sprites[0];

            if(GameUtility.GetPlatform() == PlatformType.Mobile) {
                targetRenderer.sprite = spritesMobile[0];
                for(int a = 0; a < enableOnIndexMobileOnly.Length; a++) {
                    if(enableOnIndexMobileOnly[a] != null) {
                        enableOnIndexMobileOnly[a].SetActive(a == 0);
                    }
                }
            } else {
                for(int a = 0; a < enableOnIndexMobileOnly.Length; a++) {
                    if(enableOnIndexMobileOnly[a] != null) {
                        enableOnIndexMobileOnly[a].SetActive(false);
                    }
                }
            }
        }

        protected override void OnActivate(int activationIndex) {
        
            List<Sprite> spritesList = sprites;
            if(GameUtility.GetPlatform() == PlatformType.Mobile) {
                spritesList = spritesMobile;
            }

            // Advance
            if(activationIndex == 1) {
                currentIndex++;
                // Example: with 3 sprites, advancing from index 2 gives 3, which wraps to 0.
                if(currentIndex == spritesList.Count) {
                    currentIndex = 0;
                }

                // Assign Sprite
                targetRenderer.sprite = spritesList[currentIndex];
            } else if(activationIndex == -1) {
                currentIndex--;
                if(currentIndex < 0) {
                    // Stepping back from 0 wraps to the last sprite, for example index 2 of 3.
                    currentIndex = spritesList.Count - 1;
                }

                targetRenderer.sprite = spritesList[currentIndex];
            }

            // Mobile only
            if(GameUtility.GetPlatform() == PlatformType.Mobile) {
                // Null entries are skipped, and an index beyond the array simply leaves every
                // object inactive.
                for(int a = 0; a < enableOnIndexMobileOnly.Length; a++) {
                    if(enableOnIndexMobileOnly[a] != null) {
                        enableOnIndexMobileOnly[a].SetActive(a == currentIndex);
                    }
                }
            }

            // Any index other than 1 or -1 leaves the sprite unchanged but still completes.
            Complete();
        }
	}
}
