/*
 * Damage worker that, after a normal injury, adds psychic shock scaled by the instigator's quality
 * and the target's psychic sensitivity, with a small chance of a berserk mental state.
 */
using RimWorld;
using Verse;
namespace HRPP
{
	internal class DameWorker_Pulse : DamageWorker_AddInjury
	{
		protected override void ApplySpecialEffectsToPart(Pawn pawn, float totalDamage, DamageInfo dinfo, DamageResult result)
		{
			Hediff firstHediffOfDef = pawn.health?.hediffSet?.GetFirstHediffOfDef(HRPP_HediffDefOf.HRPP_PsychicShock);
			float severity = 0.12f;
			// Quality multipliers: Awful ×0.5, Poor ×0.75, Good ×1.25, Excellent ×1.5, Masterwork
			// ×1.75, Legendary ×2; any other category, including Normal, leaves 0.12.
			QualityUtility.TryGetQuality(dinfo.Instigator, out var qc);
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
			// Worked example: Good quality and sensitivity 1.5 give 0.12 × 1.25 × 1.5 = 0.225.
			severity *= pawn.GetStatValue(StatDefOf.PsychicSensitivity);
			// Existing shock is stacked onto rather than duplicated.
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
			// 5% chance per hit, regardless of severity.
			if (Rand.Value <= 0.05)
			{
				pawn.mindState.mentalStateHandler.TryStartMentalState(MentalStateDefOf.Berserk, "Hit by psychic pulse");
			}
		}
	}
}
