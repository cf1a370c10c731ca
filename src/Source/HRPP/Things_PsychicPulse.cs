/*
 * Def extension read by Projectile_PsychicPulse: starting severity, the hediff to add and the
 * berserk chance.
 */
using Verse;
namespace HRPP
{
	public class ThingDef_PsychicPulse : ThingDef
	{
		public float baseline;

		public HediffDef HediffToAdd;

		/// <summary>
		/// Used when the XML omits it.
		/// </summary>
		public float insanityChance = 0.05f;
	}
}
