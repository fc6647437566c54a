/*
 * Returns a pawn's refueling-speed stat and keeps each pawn's value in a static dictionary for 60
 * game ticks, so repeated toil builds reuse it.
 */
using System.Collections.Generic;
using RimWorld;
using Verse;

namespace SkilledRefueling
{
	class RefuelingUtility
	{
		static Dictionary<Pawn, CachedRefuelingSpeed> cachedRefuelingSpeeds = new Dictionary<Pawn, CachedRefuelingSpeed> ( );
		public static float RefuelingSpeedForPawn( Pawn pawn )
		{
			if ( pawn == null )
			{
				// A null pawn gets 1, which leaves durations unscaled.
				return 1f;
			}
			// A missing or expired entry is recomputed and overwritten. An entry still counts as
			// valid on its expiry tick itself.
			if ( !cachedRefuelingSpeeds.ContainsKey( pawn ) || cachedRefuelingSpeeds[ pawn ].validUntilTick < Find.TickManager.TicksGame )
			{
				float refuelingSpeed = pawn.GetStatValue( StatDefOfLocal.RefuelingSpeed );
				cachedRefuelingSpeeds[ pawn ] = new CachedRefuelingSpeed( Find.TickManager.TicksGame+60, refuelingSpeed );
				return refuelingSpeed;
			}
			return cachedRefuelingSpeeds[ pawn ].value;
		}
	}

	struct CachedRefuelingSpeed
	{
		public int validUntilTick;

		public float value;

		public CachedRefuelingSpeed( int validUntil, float v )
		{
			this.validUntilTick = validUntil;
			this.value = v;
		}
	}
}
