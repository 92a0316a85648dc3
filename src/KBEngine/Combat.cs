// The avatar's combat part (written for this tree from its caller, Avatar.cs: one per avatar).
namespace KBEngine
{
	public class Combat
	{
		public Entity owner;

		public Combat(Entity owner)
		{
			this.owner = owner;
		}
	}
}
