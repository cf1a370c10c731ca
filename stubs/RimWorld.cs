// A plain stand-in for RimWorld, the game that loads HRPP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using RimWorld;
using Verse;
namespace Verse
{
	public class Def
	{
		public string defName;
	}
	public class HediffDef : Def
	{
		public Type hediffClass = typeof(Hediff);
	}
	public class ThingDef : Def
	{
		public Type thingClass;
		public ProjectileProperties projectile;
	}
	public class ProjectileProperties
	{
		public float explosionRadius;
	}
	public class DamageDef : Def
	{
		public Type workerClass;
	}
	public class StatDef : Def
	{
	}
	public class MentalStateDef : Def
	{
	}
	public static class DefDatabase
	{
		public static Dictionary<string, Def> AllDefs = new();
		static List<Type> types;
		public static void LoadMod(string modFolder)
		{
			types = Directory.GetFiles(modFolder + "/Assemblies", "*.dll").Select(Assembly.LoadFrom).Append(typeof(Def).Assembly).SelectMany(a => a.GetTypes()).ToList();
			foreach (XElement e in Directory.GetFiles(modFolder + "/Defs", "*.xml").SelectMany(f => XDocument.Load(f).Root.Elements()))
			{
				AllDefs[e.Element("defName").Value] = (Def)Fill(Activator.CreateInstance(FindType(e.Attribute("Class")?.Value ?? e.Name.LocalName)), e);
			}
			types.Where(t => t.IsDefined(typeof(DefOf))).SelectMany(t => t.GetFields()).ToList().ForEach(field => field.SetValue(null, AllDefs[field.Name]));
		}
		static Type FindType(string name) => types.First(t => t.FullName == name || t.Name == name);
		static object Fill(object obj, XElement element)
		{
			foreach (XElement e in element.Elements())
			{
				FieldInfo field = obj.GetType().GetField(e.Name.LocalName);
				Type type = field?.FieldType;
				field?.SetValue(obj, type == typeof(Type) ? FindType(e.Value) : typeof(Def).IsAssignableFrom(type) ? AllDefs[e.Value] : e.HasElements ? Fill(Activator.CreateInstance(type), e) : Convert.ChangeType(e.Value, type));
			}
			return obj;
		}
	}
	public static class Rand
	{
		static Random random = new();
		public static float Value => (float)random.NextDouble();
	}
	public struct IntVec3
	{
		public int x, z;
		public IntVec3(int x, int z) => (this.x, this.z) = (x, z);
		public bool InBounds(Map map) => x >= 0 && z >= 0 && x < map.Size.x && z < map.Size.z;
		public List<Thing> GetThingList(Map map)
		{
			IntVec3 cell = this;
			return map.things.FindAll(t => t.Position.Equals(cell));
		}
	}
	public static class GenRadial
	{
		public static IEnumerable<IntVec3> RadialCellsAround(IntVec3 center, float radius, bool useCenter)
		{
			IEnumerable<int> range = Enumerable.Range(-(int)radius, 2 * (int)radius + 1);
			return from x in range from z in range where x * x + z * z <= radius * radius && (useCenter || x != 0 || z != 0) select new IntVec3(center.x + x, center.z + z);
		}
	}
	public class Map
	{
		public IntVec3 Size;
		public List<Thing> things = new();
	}
	public class Thing
	{
		public ThingDef def;
		public IntVec3 Position;
		public Map Map;
		public QualityCategory? quality;
		public float psychicSensitivity = 1f;
	}
	public enum Intelligence
	{
		Animal, ToolUser, Humanlike
	}
	public class RaceProperties
	{
		public Intelligence intelligence = Intelligence.Humanlike;
	}
	public class MentalStateHandler
	{
		public MentalStateDef CurStateDef;
		/// <summary>
		/// In this stub any non-null state starts at once and replaces the current one, while
		/// RimWorld's handler can refuse to start a mental state.
		/// </summary>
		public bool TryStartMentalState(MentalStateDef stateDef, string reason) => (CurStateDef = stateDef) != null;
	}
	public class Pawn_MindState
	{
		public MentalStateHandler mentalStateHandler = new();
	}
	public class Pawn : Thing
	{
		public RaceProperties RaceProps = new();
		public Pawn_MindState mindState = new();
		public Pawn_HealthTracker health;
		public Pawn() => health = new() { pawn = this };
	}
	public class Hediff
	{
		public HediffDef def;
		public Pawn pawn;
		protected float severityInt = 0.5f;
		public float Severity { get => severityInt; set => severityInt = value; }
		public virtual void Tick() { }
	}
	public class HediffWithComps : Hediff
	{
	}
	public static class HediffMaker
	{
		public static Hediff MakeHediff(HediffDef def, Pawn pawn)
		{
			Hediff hediff = (Hediff)Activator.CreateInstance(def.hediffClass);
			(hediff.def, hediff.pawn) = (def, pawn);
			return hediff;
		}
	}
	public class HediffSet
	{
		public List<Hediff> hediffs = new();
		public Hediff GetFirstHediffOfDef(HediffDef def) => hediffs.Find(h => h.def == def);
		public bool HasHediff(HediffDef def) => GetFirstHediffOfDef(def) != null;
	}
	public class Pawn_HealthTracker
	{
		public Pawn pawn;
		public HediffSet hediffSet = new();
		public void AddHediff(HediffDef def) => AddHediff(HediffMaker.MakeHediff(def, pawn));
		public void AddHediff(Hediff hediff)
		{
			// A hediff whose def is already present is dropped here, while RimWorld merges it into
			// the existing one.
			if (!hediffSet.HasHediff(hediff.def))
			{
				hediffSet.hediffs.Add(hediff);
			}
		}
		public void RemoveHediff(Hediff hediff) => hediffSet.hediffs.Remove(hediff);
		public void HealthTick()
		{
			hediffSet.hediffs.ToList().ForEach(h => h.Tick());
			hediffSet.hediffs.RemoveAll(h => h.Severity <= 0f);
		}
	}
	public class DamageInfo
	{
		public Thing Instigator;
	}
	public class DamageWorker
	{
		public class DamageResult
		{
		}
	}
	public class DamageWorker_AddInjury : DamageWorker
	{
		public void Apply(DamageInfo dinfo, Pawn pawn) => ApplySpecialEffectsToPart(pawn, 0f, dinfo, new DamageResult());
		protected virtual void ApplySpecialEffectsToPart(Pawn pawn, float totalDamage, DamageInfo dinfo, DamageResult result) { }
	}
	public class Projectile : Thing
	{
		protected Thing launcher;
		public void Launch(Thing launcher, Thing hitThing)
		{
			this.launcher = launcher;
			// Impact runs at once on the given target, whereas in RimWorld a launched projectile
			// travels over later ticks before it impacts.
			Impact(hitThing);
		}
		protected virtual void Impact(Thing hitThing) { }
	}
}
namespace RimWorld
{
	public class DefOf : Attribute
	{
	}
	public enum QualityCategory
	{
		Awful, Poor, Normal, Good, Excellent, Masterwork, Legendary
	}
	public static class QualityUtility
	{
		public static bool TryGetQuality(Thing thing, out QualityCategory qc) => (qc = thing?.quality ?? QualityCategory.Normal) == thing?.quality;
	}
	public static class StatDefOf
	{
		public static StatDef PsychicSensitivity = new();
	}
	public static class StatExtension
	{
		/// <summary>
		/// The stat argument is ignored and the pawn's plain field is returned, unlike RimWorld,
		/// which computes the requested stat.
		/// </summary>
		public static float GetStatValue(this Thing thing, StatDef stat) => thing.psychicSensitivity;
	}
	public static class MentalStateDefOf
	{
		public static MentalStateDef Berserk = new() { defName = "Berserk" };
	}
	public class Bullet : Projectile
	{
	}
	public class Projectile_Explosive : Projectile
	{
		protected override void Impact(Thing hitThing) => Explode();
		protected virtual void Explode() { }
	}
}
