using Verse;
using RimWorld;
namespace HRPP
{
	public class Projectile_PsychicPulse : Bullet
	{
		public ThingDef_PsychicPulse Def => def as ThingDef_PsychicPulse;

		protected override void Impact(Thing hitThing)
		{
			base.Impact(hitThing);
			if (Def != null && hitThing != null && hitThing is Pawn pawn)
			{
				Hediff firstHediffOfDef = pawn.health?.hediffSet?.GetFirstHediffOfDef(Def.HediffToAdd);
				float num = Def.baseline;
				QualityUtility.TryGetQuality(launcher, out var qc);
				if (qc == QualityCategory.Awful)
				{
					num *= 0.5f;
				}
				else if (qc == QualityCategory.Poor)
				{
					num -= num * 0.25f;
				}
				else if (qc == QualityCategory.Good)
				{
					num += num * 0.25f;
				}
				else if (qc == QualityCategory.Excellent)
				{
					num += num * 0.5f;
				}
				else if (qc == QualityCategory.Masterwork)
				{
					num += num * 0.75f;
				}
				else if (qc == QualityCategory.Legendary)
				{
					num += num;
				}
				num *= pawn.GetStatValue(StatDefOf.PsychicSensitivity);
				if (firstHediffOfDef != null)
				{
					firstHediffOfDef.Severity += num;
				}
				else
				{
					Hediff hediff = HediffMaker.MakeHediff(Def.HediffToAdd, pawn);
					hediff.Severity = num;
					pawn.health.AddHediff(hediff);
				}
				if (Rand.Value <= 0.05)
				{
					pawn.mindState.mentalStateHandler.TryStartMentalState(MentalStateDefOf.Berserk, "Hit by psychic pulse");
				}
			}
		}
	}
}
