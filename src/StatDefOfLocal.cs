/*
 * Holds the refueling-speed StatDef, which RimWorld's DefOf loading fills by matching the field
 * name.
 */
using Verse;
using RimWorld;
using HarmonyLib;

namespace SkilledRefueling
{
	[DefOf]
	public static class StatDefOfLocal
	{
		public static StatDef RefuelingSpeed;
	}
}
