/*
 * Reads two config values when the plugin loads and hooks the fly-up state's FixedUpdate so that
 * the flight follows the aim direction. If proximity lightning is enabled, the same hook also
 * fires a lightning orb every 0.2 s. Each orb that finds a target rolls the state's age back,
 * which extends the flight. The branch is chosen once in Awake, so changing the toggle has no
 * effect until the next load.
 */
using System.Collections.Generic;
using System.Linq;
using BepInEx;
using RoR2;
using UnityEngine;
using R2API.Utils;
using RoR2.Orbs;
using R2API;
using BepInEx.Configuration;
using EntityStates.Mage;
using EntityStates;

namespace C
{
    [BepInDependency(R2API.R2API.PluginGUID)]
    [R2APISubmoduleDependency]
    [BepInPlugin(PluginGUID, PluginName, PluginVersion)]
    public class Main : BaseUnityPlugin
    {
        public const string PluginGUID = "SampleModder" + "." + PluginName;

        public const string PluginAuthor = "SampleModder";

        public const string PluginName = "G";

        public const string PluginVersion = "69.69.69";

        private ConfigEntry<float> durationIncreaseOnHit;
        public static ConfigEntry<bool> enableProximityLightning { get; set; }


        public void Awake()
        {
            enableProximityLightning = Config.Bind<bool>("a", "Enable Proximity Lightning", false, "Shoots out lightning for the duration of surge");
            durationIncreaseOnHit = Config.Bind<float>("a", "Extends duration on lightning hit", 0.4f, "Only works when proximity lightning is enabled");

            if (!enableProximityLightning.Value)
            {
                On.EntityStates.Mage.FlyUpState.FixedUpdate += delegate (On.EntityStates.Mage.FlyUpState.orig_FixedUpdate orig, FlyUpState self)
                {
                    // Set before the original update runs so that it moves along the current aim
                    // instead of its own vector.
                    self.flyVector = self.GetAimRay().direction;
                    orig.Invoke(self);
                };
            } else
            {
                // A single captured variable shared by every FlyUpState this hook runs for, and it
                // is not reset when a flight begins.
                float timer = 0f;
                On.EntityStates.Mage.FlyUpState.FixedUpdate += delegate (On.EntityStates.Mage.FlyUpState.orig_FixedUpdate orig, FlyUpState self)
                {
                    timer += Time.fixedDeltaTime;
                    // With a 0.02 s fixed step, this fires roughly every tenth or eleventh tick,
                    // depending on float rounding.
                    if (timer > 0.2)
                    {
                        // Reset even when no target is found, so the next attempt waits another
                        // 0.2 s.
                        timer = 0f;
                        LightningOrb lightningOrb = new LightningOrb();
                        lightningOrb.origin = self.characterBody.corePosition;
                        lightningOrb.damageValue = self.characterBody.damage * 2;
                        lightningOrb.isCrit = self.RollCrit();
                        lightningOrb.bouncesRemaining = 1;
                        lightningOrb.teamIndex = self.characterBody.teamComponent.teamIndex;
                        lightningOrb.attacker = self.characterBody.gameObject;
                        lightningOrb.procCoefficient = 1f;
                        lightningOrb.bouncedObjects = new List<HealthComponent>();
                        lightningOrb.lightningType = LightningOrb.LightningType.MageLightning;
                        lightningOrb.damageColorIndex = DamageColorIndex.Default;
                        lightningOrb.range = 15f;

                        HurtBox hurtBox = lightningOrb.PickNextTarget(self.transform.position);
                        if (hurtBox)
                        {
                            lightningOrb.target = hurtBox;
                            OrbManager.instance.AddOrb(lightningOrb);
                            // Example: an age of 0.5 with the default 0.4 becomes 0.1, and an age
                            // of 0.3 is floored to 0.1 rather than going negative.
                            self.fixedAge = Mathf.Max(self.fixedAge - durationIncreaseOnHit.Value, 0.1f);

                            EffectManager.SimpleMuzzleFlash(FlyUpState.muzzleflashEffect, self.gameObject, "MuzzleLeft", false);
                            EffectManager.SimpleMuzzleFlash(FlyUpState.muzzleflashEffect, self.gameObject, "MuzzleRight", false);
                        }
                    }

                    // Same aim override as the non-lightning hook, applied after any lightning so
                    // the flight still tracks the aim.
                    self.flyVector = self.GetAimRay().direction;
                    orig.Invoke(self);
                };
            }
        }
    }
}
