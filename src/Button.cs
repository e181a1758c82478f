using UnityEngine;

/// <summary>
/// A sprite button: the engine delivers OnMouseUpAsButton through its enabled collider, and it shows
/// its selected or normal sprite.
/// </summary>
public class Button:MonoBehaviour
{
	public delegate void OnClickEvent ();
	public event OnClickEvent OnClick;
	public SpriteRenderer spriteRenderer;
	public Sprite normalSprite;
	public Sprite selectedSprite;

	public bool enableCollider {
		get { return GetComponent<Collider2D>().enabled; }
		set { GetComponent<Collider2D>().enabled=value; }
	}

	void OnMouseUpAsButton ()
	{
		if(OnClick!=null)
			OnClick();
	}

	public void selectedButton ()
	{
		spriteRenderer.sprite=selectedSprite;
	}

	public void deselectedButton ()
	{
		spriteRenderer.sprite=normalSprite;
	}
}
