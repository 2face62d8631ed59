// Stand-in for the game, Unity and Unity Mod Manager, whose Harmony 1.2 is handed on to Lib.Harmony.
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using UnityModManagerNet;

namespace Harmony12
{
	public static class HarmonyInstance
	{
		public static HarmonyLib.Harmony Create(string id)
		{
			return new HarmonyLib.Harmony(id);
		}
	}

	public class HarmonyPatch : HarmonyLib.HarmonyPatch
	{
		public HarmonyPatch(Type type, string methodName) : base(type, methodName)
		{
		}
	}
}

namespace UnityModManagerNet
{
	public static class UnityModManager
	{
		public class ModInfo
		{
			public string Id { get; set; }
			public string EntryMethod { get; set; }
		}

		public class ModLogger
		{
			public void Log(string str)
			{
				Console.WriteLine(str);
			}
		}

		public class ModEntry
		{
			public ModInfo Info;
			public ModLogger Logger = new ModLogger();
			public Func<ModEntry, bool, bool> OnToggle;
		}

		public static ModEntry Load(string folder)
		{
			var entry = new ModEntry { Info = JsonSerializer.Deserialize<ModInfo>(File.ReadAllText(Path.Combine(folder, "Info.json"))) };
			var method = entry.Info.EntryMethod;
			var dot = method.LastIndexOf('.');
			var type = Assembly.LoadFrom(Path.Combine(folder, entry.Info.Id + ".dll")).GetType(method.Substring(0, dot));
			if ((bool)type.GetMethod(method.Substring(dot + 1), BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, new object[] { entry }))
			{
				entry.OnToggle(entry, true);
			}
			return entry;
		}
	}
}

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
	}
}

namespace XiaWorld
{
	public enum g_emNpcSkillType
	{
		skill_instruct,
		skill_charming
	}

	public class NpcSkillData
	{
		private int[] evaluate = { Random.Shared.Next(100), Random.Shared.Next(100) };
		private int[] love = { Random.Shared.Next(3), Random.Shared.Next(3) };

		public Vector2 GetSkillEvaluate(g_emNpcSkillType type)
		{
			return new Vector2 { x = evaluate[(int)type] };
		}

		public int GetSkillLove(g_emNpcSkillType type)
		{
			return love[(int)type];
		}
	}

	public class PropertyMgr
	{
		public NpcSkillData SkillData = new NpcSkillData();
	}

	public class Npc
	{
		public PropertyMgr PropertyMgr = new PropertyMgr();
	}

	public class NpcMechine
	{
		public Npc[] npcs = new Npc[3];
	}

	public class Wnd_NpcGentrate
	{
		public static Wnd_NpcGentrate Instance = new Wnd_NpcGentrate();
		public NpcMechine Mechine = new NpcMechine();

		public void RandomNpc(int index)
		{
			Mechine.npcs[index] = new Npc();
		}
	}

	public static class Game
	{
		public static void Main(string[] args)
		{
			var entry = UnityModManager.Load(args[0]);
			if (args.Length > 1)
			{
				entry.OnToggle(entry, false);
			}
			for (int i = 0; i < 3; i++)
			{
				Wnd_NpcGentrate.Instance.RandomNpc(i);
				var sd = Wnd_NpcGentrate.Instance.Mechine.npcs[i].PropertyMgr.SkillData;
				Console.WriteLine("slot " + i + ": instruct " + sd.GetSkillEvaluate(g_emNpcSkillType.skill_instruct).x + " love " + sd.GetSkillLove(g_emNpcSkillType.skill_instruct) + " charming " + sd.GetSkillEvaluate(g_emNpcSkillType.skill_charming).x);
			}
		}
	}
}
