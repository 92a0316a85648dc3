using UnityEngine;

/// <summary>
/// Simple script that shows how to attach an instance of a prefab to this object.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Create the specified child object.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Passing the same prefab again returns the current child without creating a new one.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;
			// The old model is removed before any new one is made, so at most one is attached at a
			// time.
			if (mChild != null) Destroy(mChild);

			// A null prefab leaves nothing newly attached.
			if (mPrefab != null)
			{
				Transform t = transform;

				mChild = Instantiate<GameObject>(mPrefab, t.position, t.rotation);
				Transform ct = mChild.transform;
				// Setting parent keeps the world pose. The local resets below snap the model to
				// this point and cancel any inherited scale.
				ct.parent = t;
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
