/*
 * DefOf holder; RimWorld fills each field at load with the hediff def whose defName matches the
 * field name.
 */
using RimWorld;
using Verse;
namespace HRPP
{
	[DefOf]
	public static class HRPP_HediffDefOf
	{
		public static HediffDef HRPP_downed;

		public static HediffDef HRPP_PsychicShock;
	}
}
