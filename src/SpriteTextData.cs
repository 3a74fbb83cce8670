/*
 * Maps characters to sprites from paired strings and sprite arrays. The lookup is built once on
 * first use, and characters with no sprite give null.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteTextData : MonoBehaviour {
	[System.Serializable]
	public class LineData {
		public string textLine;
		public Sprite[] textSprites;
	}
	
	public LineData[] lineDatas;
	
	Dictionary<char, Sprite> textSpriteData;
	

	public Sprite GetSprite(char c) {
		if(textSpriteData == null) {
			// Lazily load the sprite data.
			GetSpriteData();
		}
		
		return textSpriteData.ContainsKey(c) ? textSpriteData[c] : null;
	}

	public Dictionary<char, Sprite> GetSpriteData() {
		// Return cached sprite data if exists.
		if(textSpriteData != null) { return textSpriteData; }
		
		textSpriteData = new Dictionary<char, Sprite>();
		foreach(LineData line in lineDatas) {
			// Each pair stops at the shorter of string and array, so extra characters or sprites
			// are ignored; for a repeated character the first mapping is kept.
			for(int j = 0; j < line.textLine.Length && j < line.textSprites.Length; j++) {
				if(!textSpriteData.ContainsKey(line.textLine[j])) {
					textSpriteData.Add(line.textLine[j], line.textSprites[j]);
				}
				else {
					Debug.LogWarning("Warning! Duplicate key (" + line.textLine[j] + ") found in SpriteTextData: " + gameObject.name);
				}
			}
		}
		
		return textSpriteData;
	}
}
