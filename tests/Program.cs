// The example: plays the game's part for the mod in src/.
using System;
using RimWorld;
using Verse;
using Xunit;
public class Program
{
	static Map map;
	static void Fire(string defName, QualityCategory? quality, Thing target)
	{
		ThingDef def = (ThingDef)DefDatabase.AllDefs[defName];
		// The class comes from the def's thingClass, so the mod's own projectile type handles the
		// impact.
		Projectile projectile = (Projectile)Activator.CreateInstance(def.thingClass);
		(projectile.def, projectile.Position, projectile.Map) = (def, new IntVec3(4, 5), map);
		// A fresh launcher Thing carries the quality, which is how weapon quality reaches the
		// projectile.
		projectile.Launch(new() { quality = quality }, target);
	}
	static Pawn[] Scenario()
	{
		// The path climbs from the test output folder to src; defs must be loaded before any
		// AllDefs lookup below.
		DefDatabase.LoadMod(AppContext.BaseDirectory + "../../../../src");
		// Pawns stand at x 1, 4, 3 and 8 on row z 5, with the shots fired from (4, 5); the first
		// is more sensitive and the third is an animal.
		Pawn[] pawns = Array.ConvertAll(new[] { 1, 4, 3, 8 }, x => new Pawn { Position = new(x, 5) });
		map = new() { Size = new(10, 10), things = [.. pawns] };
		pawns[0].psychicSensitivity = 1.5f;
		pawns[2].RaceProps.intelligence = Intelligence.Animal;
		Fire("HRPP_PsychicPulse", QualityCategory.Legendary, pawns[0]);
		// The second shot hits a Thing that is neither a pawn nor on the map, and has no quality.
		Fire("HRPP_PsychicPulse", null, new Thing());
		Fire("HRPP_PsychicPulseBomb", QualityCategory.Good, null);
		DamageWorker_AddInjury worker = (DamageWorker_AddInjury)Activator.CreateInstance(((DamageDef)DefDatabase.AllDefs["HRPP_Pulse"]).workerClass);
		worker.Apply(new() { Instigator = new() { quality = QualityCategory.Masterwork } }, pawns[0]);
		return pawns;
	}
	/// <summary>
	/// Rounding to five places lets float severities match double literals; a pawn without the
	/// hediff counts as 0.
	/// </summary>
	static double Shock(Pawn pawn) => Math.Round(pawn.health.hediffSet.GetFirstHediffOfDef((HediffDef)DefDatabase.AllDefs["HRPP_PsychicShock"])?.Severity ?? 0f, 5);
	static bool Downed(Pawn pawn) => pawn.health.hediffSet.HasHediff((HediffDef)DefDatabase.AllDefs["HRPP_downed"]);
	static void Main()
	{
		Pawn[] pawns = Scenario();
		// Ticks add up across passes, so the last lines show each pawn after 20001 ticks in all.
		foreach (int ticks in new[] { 0, 1, 20000 })
		{
			foreach (Pawn p in pawns)
			{
				for (int tick = 0; tick < ticks; tick++)
				{
					p.health.HealthTick();
				}
				Console.WriteLine($"+{ticks} ticks: x {p.Position.x} shock {Shock(p)} downed {Downed(p)} state {p.mindState.mentalStateHandler.CurStateDef?.defName}");
			}
		}
	}
	/// <summary>
	/// Expects shock only on the two humanlike pawns, larger for the sensitive one; the animal and
	/// the far pawn at x 8 stay at 0.
	/// </summary>
	[Fact]
	public void WeaponsShockHumanlikePawnsInReachByQualityAndSensitivity() => Assert.Equal(new[] { 0.9, 0.15, 0, 0 }, Array.ConvertAll(Scenario(), Shock));
	[Fact]
	public void ShockDownsPawnUntilItWearsOff()
	{
		Pawn pawn = Scenario()[1];
		// Each case sets a severity, runs one tick and expects the downed state and the new
		// severity; 1 going to 0.99998 means a drop of 0.00002 per tick, 2 comes out as 1, and a
		// pawn is downed between 0.61 and 1 but not at 0.59.
		foreach ((float severity, bool downed, double after) in new[] { (2f, false, 1), (1f, true, 0.99998), (0.61f, true, 0.60998), (0.59f, false, 0.58998), (1E-05f, false, 0) })
		{
			// This index relies on the shock hediff being the pawn's first hediff after Scenario.
			pawn.health.hediffSet.hediffs[0].Severity = severity;
			pawn.health.HealthTick();
			Assert.Equal((downed, after), (Downed(pawn), Shock(pawn)));
		}
	}
}
