// The skills the player has, by id (written for this tree from its caller, Avatar.cs).
namespace KBEngine
{
	using System.Collections.Generic;

	public class SkillBox
	{
		private static SkillBox _inst;

		/// <summary>
		/// The box in use: the first one made (Avatar's static one), or one made on first use.
		/// </summary>
		public static SkillBox inst
		{
			get { return _inst != null ? _inst : new SkillBox(); }
		}

		private Dictionary<int, Skill> skills = new Dictionary<int, Skill>();

		public SkillBox()
		{
			if (_inst == null)
				_inst = this;
		}

		public Skill get(int id)
		{
			Skill skill;
			return skills.TryGetValue(id, out skill) ? skill : null;
		}

		public void add(Skill skill)
		{
			skills[skill.id] = skill;
		}

		public void remove(int id)
		{
			skills.Remove(id);
		}
	}
}
