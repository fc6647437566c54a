/*
 * Adds Harmony postfixes to the toil lists built by the two refuel job drivers, so the timed
 * refuel toil runs longer or shorter. Each postfix walks the original toils in order and finds the
 * toil with an init action and the stock 240-tick duration. It divides that duration by the pawn's
 * refueling speed from RefuelingUtility, then scales it by how much fuel will be loaded. The toils
 * are copied into a list that replaces the result.
 */
using Verse;
using HarmonyLib;
using System.Collections.Generic;
using Verse.AI;
using RimWorld;
using System;
using System.Linq;
using System.Reflection.Emit;
using UnityEngine;


namespace SkilledRefueling
{
	[StaticConstructorOnStartup]
	public static class HarmonyPatches
	{
		private static readonly Type patchType;

		static HarmonyPatches()
		{
			patchType = typeof(HarmonyPatches);

			Harmony harmony = new Harmony("rimworld.calnonia.skilledRefueling.main");

			// Only postfixes are used, so the stock toils are built first and then changed.
			harmony.Patch(AccessTools.Method(typeof(JobDriver_Refuel), "MakeNewToils"), null, new HarmonyMethod(patchType, "JobDriverRefuel_MakeNewToils_Postfix"));

			harmony.Patch(AccessTools.Method(typeof(JobDriver_RefuelAtomic), "MakeNewToils"), null, new HarmonyMethod(patchType, "JobDriverRefuelAtomic_MakeNewToils_Postfix"));

		}

		public static void JobDriverRefuel_MakeNewToils_Postfix(ref IEnumerable<Toil> __result, JobDriver_Refuel __instance)
		{
			List<Toil> toilList = new List<Toil>( );
			foreach ( Toil toil in __result )
			{
				// Only the timed wait toil matches, by its init action plus the 240-tick duration,
				// and every other toil passes through unchanged.
				if ( toil.initAction != null && toil.defaultDuration == 240 )
				{
					// Example: a speed of 1.5 gives 240 / 1.5 = 160 ticks, and the cast drops any
					// fraction.
					toil.defaultDuration = (int)(240 / RefuelingUtility.RefuelingSpeedForPawn( __instance.pawn ));
					int fuelToRefuel = -1;
					Job job = __instance.job;
					CompRefuelable compRefuelable = job.GetTarget( TargetIndex.A ).Thing.TryGetComp<CompRefuelable>( );
					int fuelTankCount = compRefuelable.GetFuelCountToFullyRefuel( );
					Thing thing = job.GetTarget( TargetIndex.B ).Thing;
					// The fuel loaded is the smallest of three amounts: what the tank still takes,
					// what the pawn can carry of that fuel def, and the size of the target B
					// stack.
					fuelToRefuel = Mathf.Min( new int[ ]
					{
						fuelTankCount,
						__instance.pawn.carryTracker.AvailableStackSpace( thing.def ),
						thing.stackCount
					} );
					// At zero or less, the speed-only duration stays. Example: 50 units at 160
					// ticks gives 0.016 * 50 * 160 = 128 ticks.
					if ( fuelToRefuel > 0 )
						toil.defaultDuration = (int)(0.016 * fuelToRefuel * toil.defaultDuration);
				}
				toilList.Add( toil );
			}
			// The driver receives the filled list in place of the original sequence.
			__result = toilList;
		}

		/// <summary>
		/// Runs the same steps as the postfix above on the atomic refuel driver's toils.
		/// </summary>
		public static void JobDriverRefuelAtomic_MakeNewToils_Postfix ( ref IEnumerable<Toil> __result, JobDriver_Refuel __instance )
		{
			List<Toil> toilList = new List<Toil>( );
			foreach ( Toil toil in __result )
			{
				if ( toil.initAction != null && toil.defaultDuration == 240 )
				{
					toil.defaultDuration = (int)(240 / RefuelingUtility.RefuelingSpeedForPawn( __instance.pawn ));
					int fuelToRefuel = -1;
					Job job = __instance.job;
					CompRefuelable compRefuelable = job.GetTarget( TargetIndex.A ).Thing.TryGetComp<CompRefuelable>( );
					int fuelTankCount = compRefuelable.GetFuelCountToFullyRefuel( );
					Thing thing = job.GetTarget( TargetIndex.B ).Thing;
					fuelToRefuel = Mathf.Min( new int[ ]
					{
						fuelTankCount,
						__instance.pawn.carryTracker.AvailableStackSpace( thing.def ),
						thing.stackCount
					} );
					if ( fuelToRefuel > 0 )
						toil.defaultDuration = (int)(0.016 * fuelToRefuel * toil.defaultDuration);
				}
				toilList.Add( toil );
			}
			__result = toilList;

		}


	}
}
