// Stands in for the game's and Unity's types that src/ calls, with only those members.
using System;
using System.Collections.Generic;
using System.Linq;
using Verse;
using Verse.AI;

namespace Verse
{
	public class StaticConstructorOnStartupAttribute : Attribute
	{
	}

	public class Def
	{
		public string defName;
	}

	public class ThingDef : Def
	{
		public int stackLimit;
	}

	public class Thing
	{
		public ThingDef def;
		public int stackCount;
	}

	public class ThingComp
	{
	}

	public class ThingWithComps : Thing
	{
		public List<ThingComp> comps = new List<ThingComp>( );
	}

	public static class ThingCompUtility
	{
		public static T TryGetComp<T>( this Thing thing ) where T : ThingComp
		{
			return ( thing as ThingWithComps )?.comps.OfType<T>( ).FirstOrDefault( );
		}
	}

	public class Pawn : ThingWithComps
	{
		public Pawn_CarryTracker carryTracker = new Pawn_CarryTracker( );
	}

	public class Pawn_CarryTracker
	{
		// The pawn carries nothing here.
		public int AvailableStackSpace( ThingDef td )
		{
			return td.stackLimit;
		}
	}

	public class TickManager
	{
		public int TicksGame;
	}

	public static class Find
	{
		public static TickManager TickManager = new TickManager( );
	}
}

namespace Verse.AI
{
	public class Toil
	{
		public Action initAction;
		public int defaultDuration;
	}

	public enum TargetIndex
	{
		A,
		B
	}

	public struct LocalTargetInfo
	{
		public Thing Thing;
	}

	public class Job
	{
		public LocalTargetInfo targetA;
		public LocalTargetInfo targetB;

		public LocalTargetInfo GetTarget( TargetIndex ind )
		{
			return ind == TargetIndex.A ? targetA : targetB;
		}
	}

	public abstract class JobDriver
	{
		public Pawn pawn;
		public Job job;
		public List<Toil> toils = new List<Toil>( );

		protected abstract IEnumerable<Toil> MakeNewToils( );

		// Builds the toils, as the game does when a job starts.
		public void SetupToils( )
		{
			toils.AddRange( MakeNewToils( ) );
		}
	}
}

namespace RimWorld
{
	public class DefOfAttribute : Attribute
	{
	}

	public class StatDef : Def
	{
		public float defaultBaseValue;
	}

	public static class StatExtension
	{
		public static Dictionary<(Thing, StatDef), float> values = new Dictionary<(Thing, StatDef), float>( );

		public static float GetStatValue( this Thing thing, StatDef stat )
		{
			// In this stub the value is whatever was set in values for that exact thing and stat,
			// else the stat's defaultBaseValue; the game instead works it out from the stat's
			// workers and the thing.
			return values.TryGetValue( ( thing, stat ), out float value ) ? value : stat.defaultBaseValue;
		}
	}

	public class CompRefuelable : ThingComp
	{
		public float fuelCapacity;
		public float fuel;

		public int GetFuelCountToFullyRefuel( )
		{
			return (int)Math.Ceiling( fuelCapacity - fuel );
		}
	}

	public class JobDriver_Refuel : JobDriver
	{
		protected override IEnumerable<Toil> MakeNewToils( )
		{
			return Toils( );
		}

		// Only the last is the timed wait.
		internal static IEnumerable<Toil> Toils( )
		{
			return new[ ] { new Toil { initAction = ( ) => { } }, new Toil { defaultDuration = 240 }, new Toil { initAction = ( ) => { }, defaultDuration = 240 } };
		}
	}

	public class JobDriver_RefuelAtomic : JobDriver
	{
		protected override IEnumerable<Toil> MakeNewToils( )
		{
			return JobDriver_Refuel.Toils( );
		}
	}
}

namespace UnityEngine
{
	public static class Mathf
	{
		public static int Min( params int[ ] values )
		{
			// Called with no values, this throws, as LINQ's Min does, while Unity returns 0.
			return values.Min( );
		}
	}
}
