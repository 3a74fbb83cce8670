using UnityEngine;
using System.Collections.Generic;

public class SpriteText : MonoBehaviour {
	public enum Alignment {
		left = 0,
		centre = 1,
		right = 2
	}
	// Public properties

	// The sprite text data (obtained by the text writer on the scene only)
	public SpriteTextData spriteTextData;
	
	public string text;
	protected string lastText;

	// The sprite renderer where the actual text is written.
	public SpriteRenderer charRenderer;

	// How far a character "hops" from the beginning of one character to the next. For normal horizontal writing, this would be x by default.
	public Vector2 hopDistance;
	public float textTilt;

	// The maximum width of a line before the sprite text automatically starts a new line.
	public float areaWidth;

	// The maximus number of lines that the text can be.
	public int lineCount;

	public Alignment alignment;
	
	// Protected Properties

	// Determines where in the list of Sprite Renderers
	// the text should be written to.
	protected int textLength;

	// Used to keep track of the exact x and y position when adding text.
	protected float workingX;
	protected float workingY;

	// On which line the text is on (starts at 0)
	protected float currentLine;

	// Starting position for the first character, based on the sprite renderer.
	protected float startX;
	protected float startY;
	
	// Written sprites
	protected List<SpriteRenderer> textSprites;
	

	void Awake() {
		AssembleSpriteText();
		SetText(text);
	}

	/// <summary>
	/// Destroys every child, then hides charRenderer. charRenderer only serves as the template for
	/// the colour, layer and sorting of the character sprites.
	/// </summary>
	public void AssembleSpriteText() {
		// Start off by clearing any children.
		textSprites = new List<SpriteRenderer>();
		// i never advances. Child 0 is destroyed on each pass until childCount reaches zero.
		for(int i = 0; i < transform.childCount; ) {
			DestroyImmediate(transform.GetChild(i).gameObject);
		}

		// Hide the character renderer (which was previously added by the user).
		charRenderer.enabled = false;
		
		// Set the initial starting position for the first character.

		startX = 0.0f;
		// Example: lineCount 3 and hopDistance.y 10 give a startY of 5, which puts the lines at y
		// 5, -5 and -15.
		startY = lineCount * hopDistance.y / 2 - hopDistance.y;
	}

	void Update() {
		// Layout is redone only when text differs from the string that was last laid out.
		if(lastText != text) {
			SetText(text);
		}
	}

	/// <summary>
	/// Existing sprite renderers are reused slot by slot, and only slots past the end of the list
	/// create new ones.
	/// </summary>
	public void SetText(string text) {
		lastText = text;
		
		ClearText();
		
		// Write out the text
		for(int i = 0;i < text.Length; i++)
			AddCharacter(text[i]);

		// Right alignment shifts all sprites so the last character starts at local 0. Centre
		// alignment shifts by half, including the y rise of tilted text.
		if(alignment != Alignment.left && textLength > 0) {
			// Align the edge to the centre or correct right.
			float offsetX = textSprites[textLength - 1].transform.localPosition.x;
			float offsetY = textSprites[textLength - 1].transform.localPosition.y;
			if(alignment == Alignment.centre) {
				offsetX /= 2;
				offsetY /= 2;
			}

			foreach(SpriteRenderer sr in textSprites) {
				Vector3 newPos = sr.transform.localPosition;
				newPos.x -= offsetX;
				newPos.y -= offsetY;
				sr.transform.localPosition = newPos;
			}
		}
	}

	/// <summary>
	/// Sprites are emptied and hidden but kept for reuse.
	/// </summary>
	public void ClearText() {
		textLength = 0;

		workingX = 0;
		workingY = 0;
		currentLine = 0;

		if(textSprites != null) {
			foreach(SpriteRenderer sr in textSprites) {
				sr.sprite = null;
				sr.enabled = false;
			}
		}
	}

	/// <summary>
	/// Resetting workingY restarts the tilt rise on each new line.
	/// </summary>
	public void NextLine() {
		// Set workingX to 0.
		workingX = 0;
		workingY = 0;

		// Add to the line count.
		currentLine++;
	}
	
	public void AddCharacter(char c) {
		// Characters past the last allowed line are dropped.
		if(currentLine < lineCount) {
			// A space at the start of a line takes a slot and its renderer, but draws nothing and does not advance.
			if(workingX == 0 && c == ' ') {
				if(textLength >= textSprites.Count) { AddSpriteRenderer(); }
				textLength++;
				return;
			}

			// The character's sprite
			Sprite characterSprite = spriteTextData.GetSprite(c);
			
			// The character's sprite renderer
			SpriteRenderer c_spriteRenderer = null;
			
			// See if there already is an available sprite renderer for this position.
			if(textLength < textSprites.Count) {
				// Grab its sprite renderer
				c_spriteRenderer = textSprites[textLength];
			}
			// Otherwise, create a new one
			else {
				c_spriteRenderer = AddSpriteRenderer();
			}
			
			// Characters without a sprite still take a slot but do not advance workingX.
			if(c_spriteRenderer != null && characterSprite != null) {
				// Set its sprite.
				c_spriteRenderer.sprite = characterSprite;
				c_spriteRenderer.enabled = true;

				// Check if horizontally the character is too large
				float pX = workingX + characterSprite.rect.width;
				// Spaces never trigger a wrap.
				if(pX > areaWidth && c != ' ') {
					// Exceeded the horizontal area, create new line and start from the beginning.
					NextLine();
					// Wrapping past lineCount drops the character: hidden and not counted.
					if(currentLine >= lineCount) { c_spriteRenderer.enabled = false; return; }
				}

				// Update the character position
				c_spriteRenderer.transform.localPosition = new Vector3(
					startX + workingX,
					startY + workingY - (currentLine * hopDistance.y),
					0);

				c_spriteRenderer.color = charRenderer.color;

				// Tilted text support

				float hopX = characterSprite.rect.width + hopDistance.x;
				workingX += hopX;
				workingY += textTilt * hopX;
			}

			textLength++;
		}
	}

	protected SpriteRenderer AddSpriteRenderer() {
		GameObject newSpriteObj = new GameObject("sprite" + textSprites.Count);
		Transform transform = newSpriteObj.transform;
		transform.parent = this.transform;
		transform.localScale = Vector3.one;
		newSpriteObj.layer = this.gameObject.layer;
		SpriteRenderer spriteRenderer = newSpriteObj.AddComponent<SpriteRenderer>();
		
		// Add the sprite renderer to our list of sprites.
		textSprites.Add(spriteRenderer);
		
		// Hide it by default.
		spriteRenderer.enabled = false;

		// Match the sorting layer to the character renderer.
		spriteRenderer.sortingLayerID = charRenderer.sortingLayerID;
		spriteRenderer.sortingOrder = charRenderer.sortingOrder;

		// Return it.
		return spriteRenderer;
	}
}
