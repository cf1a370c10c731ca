/*
 * Bullet that, after a normal impact on a pawn, adds or stacks the hediff named by its
 * ThingDef_PsychicPulse def, scaled by launcher quality and psychic sensitivity, and may start a
 * berserk state.
 */
using Verse;
using RimWorld;
namespace HRPP
{
	public class Projectile_PsychicPulse : Bullet
	{
		/// <summary>
		/// Null when the def is a plain ThingDef, in which case no hediff is applied.
		/// </summary>
		public ThingDef_PsychicPulse Def => def as ThingDef_PsychicPulse;

		protected override void Impact(Thing hitThing)
		{
			// Base impact runs first, so the bullet's damage lands before the hediff is added.
			base.Impact(hitThing);
			if (Def != null && hitThing != null && hitThing is Pawn pawn)
			{
				Hediff firstHediffOfDef = pawn.health?.hediffSet?.GetFirstHediffOfDef(Def.HediffToAdd);
				// Starting severity comes from the def, so different defs can hit harder or
				// softer. For example, a baseline of 0.2 fired by an Excellent launcher gives 0.3
				// before sensitivity.
				float severity = Def.baseline;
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
				if (firstHediffOfDef != null)
				{
					firstHediffOfDef.Severity += severity;
				}
				else
				{
					Hediff hediff = HediffMaker.MakeHediff(Def.HediffToAdd, pawn);
					hediff.Severity = severity;
					pawn.health.AddHediff(hediff);
				}
				// Rand.Value is in [0,1], so a chance of 0 effectively never triggers, while 1
				// always triggers.
				if (Rand.Value <= Def.insanityChance)
				{
					pawn.mindState.mentalStateHandler.TryStartMentalState(MentalStateDefOf.Berserk, "Hit by psychic pulse");
				}
			}
		}
	}
}
