// The tests do the game's part through the example.
using System;
using System.Linq;
using RimWorld;
using SkilledRefueling.Example;
using Verse;
using Xunit;

namespace SkilledRefueling.Tests
{
	// One class: its tests share the tick and cache, so run one at a time.
	public class RefuelTests
	{
		static readonly bool started;

		static RefuelTests( )
		{
			started = Program.Start( AppContext.BaseDirectory + "../../../../Defs" );
		}

		// Speed 1.5 gives 160 ticks, times 0.016 x the least of tank need, carry space and stack.
		[Theory]
		[InlineData( typeof( JobDriver_Refuel ) )]
		[InlineData( typeof( JobDriver_RefuelAtomic ) )]
		public void TimedToilLastsBySpeedAndFuel( Type driverType )
		{
			Assert.Equal( new[ ] { 0, 240, 128 }, Program.Durations( driverType, 1.5f, 50, 75 ) );
			Assert.Equal( 160, Program.Durations( driverType, 1.5f, 0, 75 ).Last( ) );
			Assert.Equal( 51, Program.Durations( driverType, 1.5f, 50, 20 ).Last( ) );
		}

		[Fact]
		public void RefuelingSpeedIsTheStatKeptSixtyTicks( )
		{
			Find.TickManager.TicksGame = 100;
			Pawn pawn = new Pawn( );
			StatExtension.values[ ( pawn, StatDefOfLocal.RefuelingSpeed ) ] = 2f;
			Assert.Equal( 2f, RefuelingUtility.RefuelingSpeedForPawn( pawn ) );
			StatExtension.values[ ( pawn, StatDefOfLocal.RefuelingSpeed ) ] = 4f;
			Find.TickManager.TicksGame = 160;
			Assert.Equal( 2f, RefuelingUtility.RefuelingSpeedForPawn( pawn ) );
			Find.TickManager.TicksGame = 161;
			Assert.Equal( 4f, RefuelingUtility.RefuelingSpeedForPawn( pawn ) );
			Assert.Equal( 1f, RefuelingUtility.RefuelingSpeedForPawn( null ) );
		}

		[Fact]
		public void DefsHoldEachDefOfField( )
		{
			Assert.True( started );
		}
	}
}
