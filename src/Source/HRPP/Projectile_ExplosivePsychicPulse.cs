/*
 * Explosive projectile that applies psychic shock to every humanlike pawn within the explosion
 * radius before the normal explosion runs. The severity uses the same quality scaling as the
 * damage worker, with a fixed 5% berserk chance per pawn.
 */
using System.Collections.Generic;
using RimWorld;
using Verse;
namespace HRPP
{
	internal class Projectile_ExplosivePsychicPulse : Projectile_Explosive
	{
		protected override void Explode()
		{
			float explosionRadius = def.projectile.explosionRadius;
			// useCenter includes the impact cell itself, so a pawn standing exactly where the
			// shell lands is affected.
			foreach (IntVec3 cell in GenRadial.RadialCellsAround(base.Position, explosionRadius, useCenter: true))
			{
				// Cells near the map edge can fall outside the map and must be skipped before
				// their thing list is read.
				if (!cell.InBounds(base.Map))
				{
					continue;
				}
				List<Thing> thingList = cell.GetThingList(base.Map);
				for (int i = 0; i < thingList.Count; i++)
				{
					// Animals and mechanoids rank below Humanlike and are ignored.
					if (!(thingList[i] is Pawn pawn) || pawn.RaceProps.intelligence < Intelligence.Humanlike)
					{
						continue;
					}
					Hediff firstHediffOfDef = pawn.health?.hediffSet?.GetFirstHediffOfDef(HRPP_HediffDefOf.HRPP_PsychicShock);
					float severity = 0.12f;
					// Quality comes from the launcher. A launcher with no quality falls through
					// every branch and keeps 0.12.
					QualityUtility.TryGetQuality(launcher, out var qc);
					if (qc == QualityCategory.Awful)
					{
						severity *= 0.5f;
					}
					else if (qc == QualityCategory.Poor)
					{
						severity -= severity * 0.25f;
					}
					else if (qc == QualityCategory.Good)
					{
						severity += severity * 0.25f;
					}
					else if (qc == QualityCategory.Excellent)
					{
						severity += severity * 0.5f;
					}
					else if (qc == QualityCategory.Masterwork)
					{
						severity += severity * 0.75f;
					}
					else if (qc == QualityCategory.Legendary)
					{
						severity += severity;
					}
					severity *= pawn.GetStatValue(StatDefOf.PsychicSensitivity);
					// Existing shock is stacked onto; for example, two Legendary hits on
					// sensitivity 1 give 0.24 + 0.24 = 0.48.
					if (firstHediffOfDef != null)
					{
						firstHediffOfDef.Severity += severity;
					}
					else
					{
						Hediff hediff = HediffMaker.MakeHediff(HRPP_HediffDefOf.HRPP_PsychicShock, pawn);
						hediff.Severity = severity;
						pawn.health.AddHediff(hediff);
					}
					if (Rand.Value <= 0.05)
					{
						pawn.mindState.mentalStateHandler.TryStartMentalState(MentalStateDefOf.Berserk, "Hit by psychic pulse");
					}
				}
			}
			// Runs last, so the shock is applied before the blast damage and effects.
			base.Explode();
		}
	}
}
