// A plain stand-in for the game, its engine, mod loader and hook library, which can't be had here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using RoR2;
using UnityEngine;
using Hook = On.EntityStates.Mage.FlyUpState;

namespace BepInEx
{
    public class BepInPlugin : Attribute { public string GUID; public BepInPlugin(string guid, string name, string version) { GUID = guid; } }

    public class BepInDependency : Attribute { public BepInDependency(string guid) { } }

    public class BaseUnityPlugin : MonoBehaviour
    {
        public Configuration.ConfigFile Config;
        public BaseUnityPlugin() { Config = new Configuration.ConfigFile { path = "BepInEx/config/" + GetType().GetCustomAttribute<BepInPlugin>().GUID + ".cfg" }; }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T> { public T Value; }

    public class ConfigFile
    {
        public string path;

        /// <summary>
        /// Reads only a "key = value" line, ignoring section and description, and never writes the
        /// file; BepInEx's Bind also adds and saves the entry.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            string line = File.Exists(path) ? File.ReadLines(path).FirstOrDefault(l => l.Split('=')[0].Trim() == key) : null;
            return new ConfigEntry<T> { Value = line == null ? defaultValue : (T)Convert.ChangeType(line.Split('=')[1].Trim(), typeof(T), System.Globalization.CultureInfo.InvariantCulture) };
        }
    }
}

namespace R2API
{
    public static class R2API { public const string PluginGUID = "R2API"; }
}

namespace R2API.Utils
{
    public class R2APISubmoduleDependency : Attribute { }
}

namespace UnityEngine
{
    /// <summary>
    /// Here only a null reference is false, while Unity also gives false for a destroyed object.
    /// </summary>
    public class Object { public static implicit operator bool(Object o) => o != null; }
    public class GameObject : Object { }
    public class Transform { public Vector3 position; }
    public class MonoBehaviour : Object { public GameObject gameObject = new GameObject(); public Transform transform = new Transform(); }
    public struct Ray { public Vector3 direction; }
    public static class Time { public static float fixedDeltaTime = 0.02f; }
    public static class Mathf { public static float Max(float a, float b) => Math.Max(a, b); }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        public override string ToString() => FormattableString.Invariant($"({x}, {y}, {z})");
    }
}

namespace RoR2
{
    public enum TeamIndex { Player, Monster }
    public enum DamageColorIndex { Default }
    public class TeamComponent { public TeamIndex teamIndex; }
    public class HealthComponent { }

    public class CharacterBody : MonoBehaviour
    {
        public float damage, critChance;
        public Vector3 aimDirection;
        public TeamComponent teamComponent = new TeamComponent();
        public Vector3 corePosition => transform.position;
    }

    public class HurtBox : UnityEngine.Object
    {
        public static List<HurtBox> all = new List<HurtBox>();
        public Vector3 position;
        public TeamIndex teamIndex;
        public HurtBox() { all.Add(this); }
    }

    /// <summary>
    /// Does nothing in this stub, where the game spawns the effect.
    /// </summary>
    public static class EffectManager { public static void SimpleMuzzleFlash(GameObject effect, GameObject obj, string muzzle, bool transmit) { } }
}

namespace RoR2.Orbs
{
    public class LightningOrb
    {
        public enum LightningType { MageLightning }
        public Vector3 origin;
        public float damageValue, procCoefficient, range;
        public bool isCrit;
        public int bouncesRemaining;
        public TeamIndex teamIndex;
        public GameObject attacker;
        public List<HealthComponent> bouncedObjects;
        public LightningType lightningType;
        public DamageColorIndex damageColorIndex;
        public HurtBox target;

        public HurtBox PickNextTarget(Vector3 position) => HurtBox.all.Where(h => h.teamIndex != teamIndex && Vector3.Distance(h.position, position) <= range).OrderBy(h => Vector3.Distance(h.position, position)).FirstOrDefault();
    }

    public class OrbManager
    {
        public static OrbManager instance = new OrbManager();
        public List<LightningOrb> orbs = new List<LightningOrb>();
        /// <summary>
        /// Only queues the orb, whereas in the game the orb flies to its target and deals its
        /// damage.
        /// </summary>
        public void AddOrb(LightningOrb orb) { orbs.Add(orb); }
    }
}

namespace EntityStates
{
    public class BaseState
    {
        private static Random random = new Random();
        public CharacterBody characterBody;
        public float fixedAge;
        public Transform transform => characterBody.transform;
        public GameObject gameObject => characterBody.gameObject;
        public Ray GetAimRay() => new Ray { direction = characterBody.aimDirection };
        public bool RollCrit() => random.NextDouble() * 100 < characterBody.critChance;
    }
}

namespace EntityStates.Mage
{
    public class FlyUpState : BaseState
    {
        public static GameObject muzzleflashEffect;
        public Vector3 flyVector = new Vector3(0, 1, 0);

        public void FixedUpdate()
        {
            // Only advances the age, while the game's state also moves the body and ends after its
            // duration.
            Hook.orig_FixedUpdate orig = self => self.fixedAge += Time.fixedDeltaTime;
            if (Hook.FixedUpdate == null) orig(this);
            else Hook.FixedUpdate(orig, this);
        }
    }
}

namespace On.EntityStates.Mage
{
    public static class FlyUpState
    {
        public delegate void orig_FixedUpdate(global::EntityStates.Mage.FlyUpState self);
        public delegate void hook_FixedUpdate(orig_FixedUpdate orig, global::EntityStates.Mage.FlyUpState self);
        public static hook_FixedUpdate FixedUpdate;
    }
}
