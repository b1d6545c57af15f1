/*
 * Quest list entry that shows description and level text plus a status indicator. SetIndicatorIcon
 * shows the background with a check for COMPLETED or a lock for LOCKED. For ACTIVE it hides the
 * background and clears the sprite.
 */
using UnityEngine;

public class WindowQuestDescription : UIWindowListItem 
{
//---=== ENUMS ===---
	public enum Type 
	{
		ACTIVE,
		LOCKED,
		COMPLETED
	}

//---=== VARIABLES ===---
	public TextMesh textDescription;

	public TextMesh textLevel;

	public SpriteRenderer indicatorIcon;
	public SpriteRenderer indicatorBackground;
	public Sprite spriteLock;
	public Sprite spriteCheck;

//---=== METHODS ===---
	public void SetIndicatorIcon(Type type)
	{
		if(type == Type.COMPLETED)
		{
			indicatorBackground.enabled = true;
			indicatorIcon.sprite = spriteCheck;
		}
		else if(type == Type.LOCKED)
		{
			indicatorBackground.enabled = true;
			indicatorIcon.sprite = spriteLock;
		}
		else
		{
			indicatorBackground.enabled = false;
			indicatorIcon.sprite = null;
		}
	}
}
