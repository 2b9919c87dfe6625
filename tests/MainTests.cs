/*
 * Runs the plug-in against the stubs with four config files, then checks the surge's fly vector,
 * how many lightning orbs it fires, their target and damage, and the state's final age.
 */
using System.IO;
using EntityStates.Mage;
using RoR2;
using RoR2.Orbs;
using UnityEngine;
using Xunit;

public class MainTests
{
    const string Lightning = "Enable Proximity Lightning = true";

    // 11 ticks of 0.02 s from age 1 pass the 0.2 s timer once.
    [Theory]
    [InlineData("", 5f, 0, 1.22f)]
    [InlineData(Lightning, 5f, 1, 0.82f)]
    [InlineData(Lightning + "\nExtends duration on lightning hit = 2", 5f, 1, 0.12f)]
    [InlineData(Lightning, 16f, 0, 1.22f)]
    public void SurgeFollowsAimAndLightningExtendsIt(string settings, float enemyDistance, int orbs, float age)
    {
        Directory.CreateDirectory("BepInEx/config");
        // The empty first case matches no key, so every setting keeps its default.
        File.WriteAllText("BepInEx/config/SampleModder.G.cfg", settings);
        // The hook, the hurt box list and the orb queue are static and outlive each case, so they
        // are reset before Awake runs again.
        On.EntityStates.Mage.FlyUpState.FixedUpdate = null;
        HurtBox.all.Clear();
        OrbManager.instance.orbs.Clear();
        new C.Main().Awake();
        HurtBox enemy = new HurtBox { position = new Vector3(enemyDistance, 0, 0), teamIndex = TeamIndex.Monster };
        FlyUpState state = new FlyUpState { characterBody = new CharacterBody { damage = 10, aimDirection = new Vector3(0, 0, 1) }, fixedAge = 1 };
        for (int i = 0; i < 11; i++) state.FixedUpdate();
        Assert.Equal(new Vector3(0, 0, 1), state.flyVector);
        Assert.Equal(orbs, OrbManager.instance.orbs.Count);
        Assert.All(OrbManager.instance.orbs, o => Assert.True(o.target == enemy && o.damageValue == 20));
        // Unhooked, 1 + 11 × 0.02 = 1.22, so each smaller expected age shows how far lightning
        // hits set the age back.
        Assert.Equal(age, state.fixedAge, 3);
    }
}
