using UnityEngine;

/// <summary>
/// Simple script that shows how to extend the item slot for equipment slot functionality.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// With no equipment set, the slot shows as empty.
	/// </summary>
	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	protected override InvGameItem Replace (InvGameItem item)
	{
		// With no equipment set, the offered item is handed back unchanged, so nothing is taken
		// from the caller.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
