using UnityEngine;

/// <summary>
/// Simple script that shows how to extend the item slot for storage slot functionality.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	/// <summary>
	/// With no storage set, the slot shows as empty.
	/// </summary>
	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	protected override InvGameItem Replace (InvGameItem item)
	{
		// With no storage set, the offered item comes back unchanged and is not stored.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
