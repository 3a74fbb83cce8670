/*
 * Shows a 2D button's state with sprites. Each refresh first resets every renderer to the base
 * look. It then applies the first matching state in the order locked, clicked, hover. A state
 * sprite goes on its own overlay renderer when one is assigned, otherwise it replaces the base
 * renderer's sprite. All lock, hover and click hooks redraw the same way.
 */
using UnityEngine;

namespace Buttons2D
{
	[System.Serializable]
	public class ButtonSprites
	{
		public Sprite baseSprite = null;
		public Sprite hoverSprite = null;
		public Sprite clickedSprite = null;
		public Sprite lockedSprite = null;
	}

	public class Button2DR_Sprite : Button2DResponse
	{
		public SpriteRenderer baseRenderer = null;
		public SpriteRenderer hoverRenderer = null;
		public SpriteRenderer clickRenderer = null;
		public SpriteRenderer lockedRenderer = null;
		public bool showHoverOnClick = false;

		public ButtonSprites defaultSprites;
		protected ButtonSprites useSprites;
		/// <summary>
		/// Assigning null restores defaultSprites. Assigning the current set does nothing, so no
		/// redraw happens.
		/// </summary>
		public ButtonSprites sprites
		{
			get { return useSprites; }
			set
			{
				if( value != useSprites )
				{
					if( value != null )
						useSprites = value;
					else useSprites = defaultSprites;
					RefreshVisuals();
				}
			}
		}

		protected override void ButtonResponseAwake()
		{
			base.ButtonResponseAwake();
			// Leaves in place a set already assigned through sprites, and fills in defaultSprites
			// only when none is set.
			if( useSprites == null )
				useSprites = defaultSprites;
			if( hoverRenderer != null )
				hoverRenderer.enabled = false;
			if( lockedRenderer != null )
				lockedRenderer.enabled = false;
		}

		protected void RefreshVisuals()
		{
			// Finds the button here as well, so a sprites assignment can redraw even before
			// ButtonResponseAwake has stored it.
			if( button == null )
				button = gameObject.GetComponent<Button2D>();
			if( baseRenderer != null )
				baseRenderer.sprite = useSprites.baseSprite;
			if( hoverRenderer != null )
				hoverRenderer.enabled = false;
			if( clickRenderer != null )
				clickRenderer.enabled = false;
			if( lockedRenderer != null )
				lockedRenderer.enabled = false;
			// Locked wins over clicked, and clicked wins over hover. When the chosen state has no
			// sprite, the base sprite set above stays.
			if( button.locked )
			{
				if( useSprites.lockedSprite != null )
				{
					if( lockedRenderer != null )
					{
						lockedRenderer.enabled = true;
						lockedRenderer.sprite = useSprites.lockedSprite;
					}
					else if( baseRenderer != null )
						baseRenderer.sprite = useSprites.lockedSprite;
				}
			}
			else if( button.clicked )
			{
				if( useSprites.clickedSprite != null )
				{
					if( clickRenderer != null )
					{
						clickRenderer.enabled = true;
						clickRenderer.sprite = useSprites.clickedSprite;
					}
					else if( baseRenderer != null )
						baseRenderer.sprite = useSprites.clickedSprite;
					// When showHoverOnClick is set, the hover overlay also shows while clicked,
					// but only if a clicked sprite exists.
					if( hoverRenderer != null && showHoverOnClick )
					{
						hoverRenderer.enabled = true;
						hoverRenderer.sprite = useSprites.hoverSprite;
					}
				}
			}
			else if( button.hoverOver )
			{
				if( useSprites.hoverSprite != null )
				{
					if( hoverRenderer != null )
						hoverRenderer.enabled = true;
					if( hoverRenderer == null && baseRenderer != null )
						baseRenderer.sprite = useSprites.hoverSprite;
					if( hoverRenderer != null )
						hoverRenderer.sprite = useSprites.hoverSprite;
				}
			}
		}
		
		public override void OnLock()
		{
			RefreshVisuals();
		}
		public override void OnUnlock()
		{
			RefreshVisuals();
		}
		
		public override void OnHover()
		{
			RefreshVisuals();
		}
		public override void OnHoverOff()
		{
			RefreshVisuals();
		}
		
		public override void OnLeftClick()
		{
			RefreshVisuals();
		}
		public override void OnLeftClickUp()
		{
			RefreshVisuals();
		}
		
		public override void OnRightClick()
		{
			RefreshVisuals();
		}
		public override void OnRightClickUp()
		{
			RefreshVisuals();
		}
	}
}
