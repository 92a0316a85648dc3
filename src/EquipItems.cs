using UnityEngine;

/// <summary>
/// Simple script that randomly generates an item and attaches it to the object.
/// This script is for quick demonstration purposes only.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		// A null or empty list equips nothing but still reaches the Destroy below.
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			// Adds the equipment component when none is present, so the items always have a
			// target.
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			// Random.Range with ints excludes the upper bound, so quality values fall in 0 to 11.
			int qc = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int itemID = itemIDs[i];

				// Try to find the base item
				InvBaseItem item = InvDatabase.FindByID(itemID);

				// IDs that are not found are logged and skipped, and the remaining IDs are still
				// equipped.
				if (item != null)
				{
					// Create the item
					InvGameItem newItem = new InvGameItem(itemID, item);
					newItem.quality = (InvGameItem.Quality)Random.Range(0, qc);
					newItem.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);

					// Equip the item
					eq.Equip(newItem);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + itemID);
			}
		}

		// The script's job is done
		Destroy(this);
	}
}
