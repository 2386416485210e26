using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Keeps the player's items and the vendor's stock as XML, each under its own PlayerPrefs key; a
/// missing key loads as an empty list.
/// </summary>
public static class Inventory {

	static XmlSerializer serializer = new XmlSerializer (typeof(List<item>));

	public static List<item> loadFromInventory () {
		return load ("Inventory");
	}

	public static void saveToInventory (List<item> items) {
		save ("Inventory", items);
	}

	public static List<item> loadVendorItems () {
		return load ("VendorItems");
	}

	public static void SaveVendorItems (List<item> items) {
		save ("VendorItems", items);
	}

	/// <summary>
	/// Saves a new stock of 20 items, one for each vendor slot.
	/// </summary>
	public static void NewVendorList () {
		List<item> items = new List<item> ();
		for (int i = 0; i < 20; i++) {
			items.Add (ItemGenerator.generate ());
		}
		SaveVendorItems (items);
	}

	static List<item> load (string key) {
		string xml = PlayerPrefs.GetString (key);
		if (xml == "") {
			return new List<item> ();
		}
		return (List<item>) serializer.Deserialize (new StringReader (xml));
	}

	static void save (string key, List<item> items) {
		StringWriter writer = new StringWriter ();
		serializer.Serialize (writer, items);
		PlayerPrefs.SetString (key, writer.ToString ());
		PlayerPrefs.Save ();
	}
}
