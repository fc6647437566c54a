// Plays the game's part: binds the defs, starts the mod and builds refuel toils.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using RimWorld;
using Verse;
using Verse.AI;

namespace SkilledRefueling.Example
{
	public static class Program
	{
		public static int Main( string[ ] args )
		{
			// Needs exactly three numbers, as in "example 1.5 50 75": the refueling speed, the
			// fuel the tank still takes, and the size of the fuel stack; anything else prints the
			// usage and exits with 2.
			if ( args.Length != 3 || !float.TryParse( args[ 0 ], out float speed ) || !int.TryParse( args[ 1 ], out int fuel ) || !int.TryParse( args[ 2 ], out int stack ) )
			{
				Console.WriteLine( "usage: example SPEED FUEL STACK" );
				return 2;
			}
			// Start has to run first, since Durations keys the pawn's speed on the StatDef that
			// Start binds.
			if ( !Start( "Defs" ) )
				return 1;
			foreach ( Type driverType in new[ ] { typeof( JobDriver_Refuel ), typeof( JobDriver_RefuelAtomic ) } )
				Console.WriteLine( driverType.Name + ": " + string.Join( " ", Durations( driverType, speed, fuel, stack ) ) );
			return 0;
		}

		// Binds each [DefOf] StatDef field to the def of its name, then starts the mod.
		public static bool Start( string defsFolder )
		{
			// Reads every StatDef element in every xml file under the folder and its subfolders;
			// an element without defaultBaseValue throws on the float cast.
			List<StatDef> defs = Directory.GetFiles( defsFolder, "*.xml", SearchOption.AllDirectories )
				.SelectMany( file => XDocument.Load( file ).Root.Elements( "StatDef" ) )
				.Select( def => new StatDef { defName = (string)def.Element( "defName" ), defaultBaseValue = (float)def.Element( "defaultBaseValue" ) } ).ToList( );
			Type[ ] types = typeof( HarmonyPatches ).Assembly.GetTypes( );
			// Only public StatDef fields of [DefOf] types are bound, each to the def whose defName
			// equals the field name.
			foreach ( FieldInfo field in types.Where( type => type.IsDefined( typeof( DefOfAttribute ) ) ).SelectMany( type => type.GetFields( ) ).Where( field => field.FieldType == typeof( StatDef ) ) )
			{
				StatDef def = defs.Find( stat => stat.defName == field.Name );
				if ( def == null )
				{
					Console.WriteLine( "no StatDef named " + field.Name );
					// The first unmatched field stops everything: fields bound so far keep their
					// defs, and no static constructor runs.
					return false;
				}
				field.SetValue( null, def );
			}
			// This runs after binding so that the mod's startup code sees the filled fields.
			foreach ( Type type in types.Where( type => type.IsDefined( typeof( StaticConstructorOnStartupAttribute ) ) ) )
				RuntimeHelpers.RunClassConstructor( type.TypeHandle );
			return true;
		}

		// A driver's toil durations for a pawn of that speed, a tank that takes fuel more and a stack.
		public static IEnumerable<int> Durations( Type driverType, float speed, int fuel, int stack )
		{
			JobDriver driver = (JobDriver)Activator.CreateInstance( driverType );
			driver.pawn = new Pawn( );
			StatExtension.values[ ( driver.pawn, StatDefOfLocal.RefuelingSpeed ) ] = speed;
			// Fuel starts at 0, so the tank takes exactly fuel more; the stack limit of 75 is also
			// the carry space that the stub reports.
			driver.job = new Job { targetA = new LocalTargetInfo { Thing = new ThingWithComps { comps = { new CompRefuelable { fuelCapacity = fuel } } } }, targetB = new LocalTargetInfo { Thing = new Thing { def = new ThingDef { stackLimit = 75 }, stackCount = stack } } };
			driver.SetupToils( );
			return driver.toils.Select( toil => toil.defaultDuration );
		}
	}
}
