// The account entity script (written for this tree from its callers, Login.cs): avatar list, create and select an avatar.
namespace KBEngine
{
	using System;
	using System.Collections.Generic;

	public class Account : Entity
	{
		/// <summary>
		/// The account's avatars by dbid; each holds "name" (string) and "dbid" (UInt64).
		/// </summary>
		public Dictionary<UInt64, Dictionary<string, object>> avatars = new Dictionary<UInt64, Dictionary<string, object>>();

		public override void __init__()
		{
			Event.fireOut("onLoginSuccessfully", new object[]{KBEngineApp.app.entity_uuid, id, this});
			if(isPlayer())
			{
				Event.registerIn("reqCreateAvatar", this, "reqCreateAvatar");
				Event.registerIn("selectAvatarGame", this, "selectAvatarGame");
			}
			baseCall("reqAvatarList");
		}

		public override void onDestroy()
		{
			if(isPlayer())
			{
				Event.deregisterIn(this);
			}
		}

		public void reqCreateAvatar(Byte roleType, string name)
		{
			baseCall("reqCreateAvatar", roleType, name);
		}

		public void selectAvatarGame(UInt64 dbid)
		{
			baseCall("selectAvatarGame", dbid);
		}

		// infos = {"values": [{"dbid": UInt64, "name": string}, ...]}
		public void onReqAvatarList(Dictionary<string, object> infos)
		{
			avatars.Clear();
			foreach(object o in (List<object>)infos["values"])
			{
				Dictionary<string, object> info = (Dictionary<string, object>)o;
				avatars[(UInt64)info["dbid"]] = info;
			}
			Event.fireOut("onReqAvatarList", new object[]{avatars});
		}

		// retcode 0: created; info = {"dbid": UInt64, "name": string}
		public void onCreateAvatarResult(Byte retcode, object info)
		{
			if(retcode == 0)
			{
				Dictionary<string, object> avatar = (Dictionary<string, object>)info;
				avatars[(UInt64)avatar["dbid"]] = avatar;
			}
			Event.fireOut("onCreateAvatarResult", new object[]{retcode, info, avatars});
		}

		public void onRemoveAvatar(UInt64 dbid)
		{
			avatars.Remove(dbid);
			Event.fireOut("onRemoveAvatar", new object[]{dbid, avatars});
		}
	}
}
