/*
 * Registers every Harmony patch in this assembly when the mod loads and hooks the toggle. While
 * enabled, a postfix on the NPC generation window's RandomNpc rerolls slot 0 or 1 until that NPC's
 * skill ratings meet fixed thresholds. The prefix saves the slot index for the postfix, and a flag
 * stops the nested reroll calls from starting their own loops.
 */
using System.Reflection;
using Harmony12;
using UnityModManagerNet;
using UnityEngine;
using XiaWorld;

namespace ExcellentNpcFilter
{ 
    public static class Main
    {
        public static bool enabled;
        private static bool Load(UnityModManager.ModEntry modEntry)
        {
			var harmony = HarmonyInstance.Create(modEntry.Info.Id);
            harmony.PatchAll(Assembly.GetExecutingAssembly());
			modEntry.OnToggle = Toggle;
			return true;
        }

		private static bool Toggle(UnityModManager.ModEntry modEntry, bool value)
		{
			enabled = value;
			modEntry.Logger.Log("enabled? : " + enabled.ToString());
			return true;
		}
        [HarmonyPatch(typeof(Wnd_NpcGentrate), nameof(Wnd_NpcGentrate.RandomNpc))]
        private static class Wnd_NpcGentrate_RandomNpc_Patch
        {
            /// <summary>
            /// Read once when this nested class initializes, not on each call.
            /// </summary>
            private static Wnd_NpcGentrate instance = Wnd_NpcGentrate.Instance;
            private static int i;
			private static bool redrawing;

            static void Prefix(int index)
            {
                i = index;
            }
            static void Postfix()
            {
                if (enabled == true && !redrawing)
                {
					// Nested RandomNpc calls still run the prefix but skip this filtering.
					redrawing = true;
                    NpcSkillData sd = instance.Mechine.npcs[i].PropertyMgr.SkillData;
                    if (i == 0)
                    {
                        // Slot 0 needs an instruct evaluation of at least 60 and a love of at
                        // least 1.
                        while (sd.GetSkillEvaluate(g_emNpcSkillType.skill_instruct).x < 60 || sd.GetSkillLove(g_emNpcSkillType.skill_instruct) < 1)
                        {
                            instance.RandomNpc(i);
							// Read again so the loop condition tests the newly rolled NPC.
							sd = instance.Mechine.npcs[i].PropertyMgr.SkillData;
                        }
                    }
                    if (i == 1)
                    {
                        while (sd.GetSkillEvaluate(g_emNpcSkillType.skill_charming).x < 24 || sd.GetSkillEvaluate(g_emNpcSkillType.skill_instruct).x < 30)
                        {
                            instance.RandomNpc(i);
							sd = instance.Mechine.npcs[i].PropertyMgr.SkillData;
                        }
                    }
					// Only slots 0 and 1 are filtered; any other index passes straight through.
					redrawing = false;
                }
            }
        }
    }
}
