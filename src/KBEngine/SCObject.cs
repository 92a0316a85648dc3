// Skill targets (written for this tree from their caller, Avatar.useTargetSkill): SCObject and the entity target SCEntityObject.
namespace KBEngine
{
	using UnityEngine;

	public abstract class SCObject
	{
		// The id sent to the server with the skill.
		public abstract int getID();
		// The target's place; false when it is not in the client's world.
		public abstract bool getPosition(out Vector3 pos);
	}

	public class SCEntityObject : SCObject
	{
		public int targetID = 0;

		public SCEntityObject(int targetID)
		{
			this.targetID = targetID;
		}

		public override int getID()
		{
			return targetID;
		}

		public override bool getPosition(out Vector3 pos)
		{
			Entity entity = KBEngineApp.app == null ? null : KBEngineApp.app.findEntity(targetID);
			pos = entity == null ? Vector3.zero : entity.position;
			return entity != null;
		}
	}
}
