/*
 * Registers six particle effects as a singleton built on first access to the type. Each entry
 * pairs a mode and a particle type with a prefab path under Particles/ and a spawn offset.
 */
using Extensions;
using Extensions.Resources.Particles;
using System.Collections.Generic;
using UnityEngine;
public class MyParticleResources : ParticleResources<ParticleModeType, ParticleType>
{
    static readonly MyParticleResources resources;

    private MyParticleResources()  : base(Container()) {

        // Called in the constructor body, so it runs only after base(Container()) has received the
        // containers.
        SetAllMode(ParticleModeType._All);
    }
    static MyParticleResources() { resources = new MyParticleResources(); }




    static IParticleContainer[] Container()
    {
        List<IParticleContainer> list = new List<IParticleContainer>(20);

        // Vector3 is a struct, so each call receives its own copy of this offset; only House uses
        // a different offset.
        Vector3 offset = new Vector3(0, 0, -1);



        list.Add(new ParticleContainer( ParticleModeType._4G_And_Better, ParticleType.Wood,
            new UnityParticleInResources("Particles/ParticleWood", offset)));

        list.Add(new ParticleContainer(ParticleModeType._4G_And_Better, ParticleType.House,
            new UnityParticleInResources("Particles/HouseParticle", new Vector3(0.436f, 0.15f, -1.5895f))));

        list.Add(new ParticleContainer( ParticleModeType._4G_And_Better, ParticleType.Red,
            new UnityParticleInResources("Particles/REDParticle", offset)));

        // Ice and Cage are the only entries registered for _All; the other four use
        // _4G_And_Better.
        list.Add(new ParticleContainer( ParticleModeType._All, ParticleType.Ice,
            new UnityParticleInResources("Particles/ParticleIce", offset)));

        list.Add(new ParticleContainer(ParticleModeType._All, ParticleType.Cage,
            new TexturedParticleInResources("Particles/ParticleCage", offset, 0.05f, new Vector2(0.33f, 0.33f), new Vector2(3, 3))));

        list.Add(new ParticleContainer( ParticleModeType._4G_And_Better, ParticleType.Grass,
            new UnityParticleInResources("Particles/ParticleGrass", offset)));

        return list.ToArray();
    }



    public static MyParticleResources Resources => resources;
}
