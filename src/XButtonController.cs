/*
 * Shows the default cursor while hovering over this object and restores the centred software
 * cursor texture on exit.
 */
using UnityEngine;

public class XButtonController : MonoBehaviour
{
	public Texture2D cursorTexture2D;

	private void OnMouseEnter()
	{
		Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
	}

	private void OnMouseExit()
	{
		Cursor.SetCursor (cursorTexture2D, new Vector2 (cursorTexture2D.width / 2, cursorTexture2D.height / 2), CursorMode.ForceSoftware);
	}
}
