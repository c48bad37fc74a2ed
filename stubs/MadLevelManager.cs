// A small working replacement of the Mad Level Manager asset (a Unity asset that no registry serves):
// the configured levels, the profile of their booleans kept in PlayerPrefs, and the query that counts
// them. Its level select scene is the host's part.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevel
	{
		public enum Type { Other, Level, Extra }

		/// <summary>
		/// Set by the level select when a level is chosen.
		/// </summary>
		public static string currentLevelName;
		public static string currentGroupName;
	}

	/// <summary>
	/// What the configuration asset holds: each level's name, type and group, filled by the host.
	/// </summary>
	public static class MadLevelConfiguration
	{
		public class Level
		{
			public string name;
			public MadLevel.Type type;
			public string group;
		}

		public static List<Level> levels = new List<Level> ();
	}

	/// <summary>
	/// A level's booleans, kept in PlayerPrefs under "level/property"; completion is the property
	/// "completed".
	/// </summary>
	public static class MadLevelProfile
	{
		public static void SetLevelBoolean (string level, string property, bool value)
		{
			PlayerPrefs.SetInt (level + "/" + property, value ? 1 : 0);
		}

		internal static bool GetLevelBoolean (string level, string property)
		{
			return PlayerPrefs.GetInt (level + "/" + property) == 1;
		}

		public static void SetCompleted (string level, bool completed)
		{
			SetLevelBoolean (level, "completed", completed);
		}
	}

	public class MadLevelQuery
	{
		string group;
		MadLevel.Type? type;
		string[] properties = new string[0];

		public MadLevelQuery ForGroup (string groupName)
		{
			group = groupName;
			return this;
		}

		public MadLevelQuery OfLevelType (MadLevel.Type levelType)
		{
			type = levelType;
			return this;
		}

		public MadLevelQuery SelectProperty (params string[] names)
		{
			properties = names;
			return this;
		}

		IEnumerable<MadLevelConfiguration.Level> Levels ()
		{
			return MadLevelConfiguration.levels.Where (l => (type == null || l.type == type) && (group == null || l.group == group));
		}

		/// <summary>
		/// The selected properties over the matching levels.
		/// </summary>
		public int CountProperties ()
		{
			return Levels ().Count () * properties.Length;
		}

		/// <summary>
		/// Those of them that the profile holds true.
		/// </summary>
		public int CountEnabled ()
		{
			return Levels ().Sum (l => properties.Count (p => MadLevelProfile.GetLevelBoolean (l.name, p)));
		}
	}
}
