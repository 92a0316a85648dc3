// A skill the player can use on a target (written for this tree from its caller, Avatar.cs).
namespace KBEngine
{
	using UnityEngine;

	public class Skill
	{
		public int id = 0;
		public string name = "";
		/// <summary>
		/// The farthest a target may be; Avatar.onAddSkill gives some skills 20.
		/// </summary>
		public float canUseDistMax = 3f;

		// The target must be in the client's world and within canUseDistMax of the caster.
		public bool validCast(Entity caster, SCObject target)
		{
			Vector3 pos;
			if (!target.getPosition(out pos))
				return false;
			return Vector3.Distance(caster.position, pos) <= canUseDistMax;
		}

		public void use(Entity caster, SCObject target)
		{
			caster.cellCall("useTargetSkill", id, target.getID());
		}
	}
}
