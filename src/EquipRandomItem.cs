using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Simple script that randomly generates an item and attaches it to the object.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		// With no equipment set, a click does nothing.
		if (equipment == null) return;
		// Only the first database's list is used. Its index also serves as the item ID below.
		List<InvBaseItem> items = InvDatabase.list[0].items;
		// Returns on an empty list, which also keeps Random.Range from picking from nothing.
		if (items.Count == 0) return;

		// Number of quality choices
		int qc = 12;

		// Pick a random item
		int index = Random.Range(0, items.Count);
		InvBaseItem item = items[index];

		// Create the item
		InvGameItem newItem = new InvGameItem(index, item);
		// Gives 0 to 11, because the upper bound of 12 is excluded.
		newItem.quality = (InvGameItem.Quality)Random.Range(0, qc);
		newItem.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);

		// Equip the item
		equipment.Equip(newItem);
	}
}
