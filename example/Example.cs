// The game's part: loads the plug-in, flies one surge. Start: dotnet run example/Example.cs -- AIM ENEMY... (x,y,z)
#:project ../src/G.csproj
using System;
using System.Globalization;
using EntityStates.Mage;
using RoR2;
using RoR2.Orbs;
using UnityEngine;

// Parses "x,y,z" with the invariant culture, so "1.5,0,2" reads the same in any locale; fewer than
// three parts throws.
Vector3 V(string s) { float[] f = Array.ConvertAll(s.Split(','), p => float.Parse(p, CultureInfo.InvariantCulture)); return new Vector3(f[0], f[1], f[2]); }
new C.Main().Awake();
// Each argument after the aim becomes a Monster hurt box, and its constructor adds it to
// HurtBox.all, so it needs no variable.
foreach (string e in args[1..]) new HurtBox { position = V(e), teamIndex = TeamIndex.Monster };
FlyUpState state = new FlyUpState { characterBody = new CharacterBody { damage = 12, aimDirection = V(args[0]) } };
int tick = 0;
while (state.fixedAge < 1 && tick < 500)
{
    state.FixedUpdate();
    tick++;
    foreach (LightningOrb o in OrbManager.instance.orbs) Console.WriteLine($"tick {tick}: {o.target.position} hit for {o.damageValue}, crit {o.isCrit}");
    // Emptying the queue makes each tick print only the orbs fired during that tick.
    OrbManager.instance.orbs.Clear();
}
Console.WriteLine($"flew {state.flyVector} for {tick} ticks");
