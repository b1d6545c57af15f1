/*
 * Loads shop items from the "ShopItems" XML resource once into a static array and returns each
 * field by item index. Each child of the root "database" element is one item, and its child
 * elements are read by position in ItemProperty order. Name and description are looked up in
 * StringTable and wrapped; the other fields are kept as raw text. Initialize must run before any
 * getter, because the getters index the array directly.
 */
using UnityEngine;
using System.Xml;

public class ShopItemTable 
{
	/// <summary>
	/// The order of these members is the position of the child element read from each item node.
	/// Reordering them changes which element fills which field.
	/// </summary>
	private enum ItemProperty
	{
		ICON,
		NAME,
		DESCRIPTION,
		PRICE,
		PRODUCT_ID
	}

	private struct ShopStruct
	{
		public string icon;
		public string name;
		public string description;
		public string price;
		public string product_id;
	}

	private static TextAsset xmlData;
	private static XmlDocument xmlDoc;
	private static int itemCount;
	private static ShopStruct[] myStruct;
	public static bool initialized = false;

	public static void Initialize()
	{
		if(initialized)
		{
			return;
		}

		xmlData = (TextAsset)Resources.Load("ShopItems");
			
		if(xmlData != null)
		{
			xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(xmlData.text);
			initialized = true;
		}

		itemCount = xmlDoc.SelectSingleNode("database").ChildNodes.Count;
		XmlNode xmlNode = xmlDoc.SelectSingleNode("database");
		myStruct = new ShopStruct[itemCount];

		for(int i=0; i < itemCount; ++i)
		{
			XmlNode itemNode = xmlNode.ChildNodes[i];

			myStruct[i].icon = itemNode.ChildNodes[(int)ItemProperty.ICON].InnerText;
			// The name element holds a StringTable.STRING_ID member name. The localized text is
			// wrapped with 11 passed here, and the description below with 23.
			myStruct[i].name = StringTable.Wrap(GetLocalString(itemNode.ChildNodes[(int)ItemProperty.NAME].InnerText), 11);
			myStruct[i].description = StringTable.Wrap(GetLocalString(itemNode.ChildNodes[(int)ItemProperty.DESCRIPTION].InnerText), 23);
			myStruct[i].price = itemNode.ChildNodes[(int)ItemProperty.PRICE].InnerText;
			myStruct[i].product_id = itemNode.ChildNodes[(int)ItemProperty.PRODUCT_ID].InnerText;
		}
	}

	public static int GetItemCount()
	{
		return itemCount;
	}

	public static string GetLocalString(string id)
	{
		// Enum.Parse throws if id is not a STRING_ID member name. StringById is always called with
		// 0 as its second argument.
		return StringTable.StringById((StringTable.STRING_ID) System.Enum.Parse(typeof(StringTable.STRING_ID), id), 0);
	}

	/// <summary>
	/// id is the item's position under the database element, from 0 to GetItemCount() - 1.
	/// </summary>
	public static string GetIconName(int id)
	{
		return myStruct[id].icon;
	}

	public static string GetName(int id)
	{
		return myStruct[id].name;
	}

	public static string GetProductID(int id)
	{
		return myStruct[id].product_id;
	}

	public static string GetDescription(int id)
	{
		return myStruct[id].description;
	}

	public static string GetPrice(int id)
	{
		return myStruct[id].price;
	}
}
