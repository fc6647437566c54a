// Each test does the game's part: binds the stat def, starts HarmonyPatches and builds toils.
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using RimWorld;
using Verse;
using Verse.AI;
using Xunit;

// The tests share the tick and the speed cache.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace SkilledRefueling.Tests
{
	public class RefuelTests
	{
		static RefuelTests( )
		{
			StatDefOfLocal.RefuelingSpeed = new StatDef { defName = "RefuelingSpeed" };
			RuntimeHelpers.RunClassConstructor( typeof( HarmonyPatches ).TypeHandle );
		}

		static Pawn PawnWithSpeed( float speed )
		{
			Pawn pawn = new Pawn( );
			StatExtension.values[ ( pawn, StatDefOfLocal.RefuelingSpeed ) ] = speed;
			return pawn;
		}

		// Speed 1.5 gives 160 ticks, times 0.016 x the least of tank need, carry space 75 and stack.
		[Theory]
		[InlineData( typeof( JobDriver_Refuel ), 50, 75, 128 )]
		[InlineData( typeof( JobDriver_RefuelAtomic ), 50, 75, 128 )]
		[InlineData( typeof( JobDriver_Refuel ), 0, 75, 160 )]
		[InlineData( typeof( JobDriver_RefuelAtomic ), 0, 75, 160 )]
		[InlineData( typeof( JobDriver_Refuel ), 50, 20, 51 )]
		[InlineData( typeof( JobDriver_RefuelAtomic ), 50, 20, 51 )]
		public void TimedToilLastsBySpeedAndFuel( Type driverType, int tankNeed, int stack, int ticks )
		{
			ThingWithComps building = new ThingWithComps( );
			building.comps.Add( new CompRefuelable { fuelCapacity = tankNeed } );
			Thing fuel = new Thing { def = new ThingDef { stackLimit = 75 }, stackCount = stack };
			JobDriver driver = (JobDriver)Activator.CreateInstance( driverType );
			driver.pawn = PawnWithSpeed( 1.5f );
			driver.job = new Job { targetA = new LocalTargetInfo { Thing = building }, targetB = new LocalTargetInfo { Thing = fuel } };
			driver.SetupToils( );
			Assert.Equal( new[ ] { 0, 240, ticks }, driver.toils.Select( toil => toil.defaultDuration ) );
		}

		[Fact]
		public void RefuelingSpeedIsTheStatKeptSixtyTicks( )
		{
			Find.TickManager.TicksGame = 100;
			Pawn pawn = PawnWithSpeed( 2f );
			Assert.Equal( 2f, RefuelingUtility.RefuelingSpeedForPawn( pawn ) );
			StatExtension.values[ ( pawn, StatDefOfLocal.RefuelingSpeed ) ] = 4f;
			Find.TickManager.TicksGame = 160;
			Assert.Equal( 2f, RefuelingUtility.RefuelingSpeedForPawn( pawn ) );
			Find.TickManager.TicksGame = 161;
			Assert.Equal( 4f, RefuelingUtility.RefuelingSpeedForPawn( pawn ) );
			Assert.Equal( 1f, RefuelingUtility.RefuelingSpeedForPawn( null ) );
		}
	}
}
