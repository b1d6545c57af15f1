/*
 * Fills the shared shop rows with names, prices and icons from ShopItemTable when a row starts,
 * leaving per-frame handling to UIWindowListItem.
 */
using UnityEngine;

public class MenuShopListItem : UIWindowListItem 
{
	public TextMesh				textName;
	public TextMesh				textCost;
	
	public SpriteRenderer		spriteIcon;

	void Start ()
	{
		ShopItemTable.Initialize();

		for (int x = 0; x < MenuShop.shopItemsList.Count; x++)
		{
			MenuShopListItem item = MenuShop.shopItemsList[x];

			item.textName.text 		= ShopItemTable.GetName(x);
			item.textCost.text 		= "$" + ShopItemTable.GetPrice(x);

			item.spriteIcon.sprite 	= Resources.Load<Sprite>("shop_icons/" + ShopItemTable.GetIconName(x));

			// The loop stops at the first row whose status is true, so rows after it are not
			// filled by this call.
			if (item.GetStatus())
			{
				item.Highlight();
				break;
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{
		base.Update();
	}

	void OnDestroy()
	{

	}
}
