/*
 * Base for components that react to a Button2D on the same GameObject. Awake finds that button and
 * registers this response with it, and OnDestroy unregisters it. Subclasses override the empty
 * hooks and must call the base ButtonResponseAwake to stay registered.
 */
using UnityEngine;

namespace Buttons2D
{
	public class Button2DResponse : MonoBehaviour
	{
		protected Button2D button;
		public Button2D responseButton { get { return button; } }
		
		void Awake()
		{
			ButtonResponseAwake();
		}
		protected virtual void ButtonResponseAwake()
		{
			button = gameObject.GetComponent<Button2D>();
			button.AddResponse(this);
		}
		
		void OnDestroy()
		{
			ButtonResponseDestroy();
		}
		protected virtual void ButtonResponseDestroy()
		{
			button.RemoveResponse(this);
		}
		
		public virtual void OnLock(){}
		public virtual void OnUnlock(){}
		
		public virtual void OnHover(){}
		public virtual void OnHoverOff(){}
		
		public virtual void OnLeftClick(){}
		public virtual void OnLeftClickUp(){}
		
		public virtual void OnRightClick(){}
		public virtual void OnRightClickUp(){}
	}
}
