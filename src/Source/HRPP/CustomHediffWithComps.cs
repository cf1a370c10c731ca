/*
 * Shock-style condition whose severity drains a little each tick and adds a downed condition in
 * the 0.8 to 1.4 band, removing it below 0.6.
 */
using Verse;
namespace HRPP
{
	internal class CustomHediffWithComps : HediffWithComps
	{
		public override void Tick()
		{
			base.Tick();
			// Drains 0.00002 per tick, so 60000 ticks lower severity by 1.2.
			severityInt -= 2E-05f;
			if (severityInt > 0.8 && severityInt <= 1.4)
			{
				pawn.health.AddHediff(HRPP_HediffDefOf.HRPP_downed);
			}
			else if (pawn.health.hediffSet.HasHediff(HRPP_HediffDefOf.HRPP_downed) && severityInt < 0.6)
			{
				pawn.health.RemoveHediff(pawn.health.hediffSet.GetFirstHediffOfDef(HRPP_HediffDefOf.HRPP_downed));
			}
			else if (severityInt > 1.4)
			{
				severityInt = 1f;
			}
		}
	}
}
