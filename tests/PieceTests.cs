/*
 * Builds small levels of single pieces, starts them with Play, and drives each piece by taps,
 * presses and drags, or by sending it collision and trigger messages by hand. It then steps time
 * and checks the piece's state, sounds, particles and physics numbers. Helpers find a particle
 * copy by its clone name, test whether any output line starts with a given sound, and compare
 * vectors to within 0.001. The theories hand their arguments to World.Isolate along with the test
 * instance, and many of their cases sit just either side of a piece's threshold.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The level pieces' jobs, through taps and the contacts the player delivers.</summary>
public class PieceTests
{
    /// <summary>
    /// This is the refusal sound a piece plays when a tap does nothing to it.
    /// </summary>
    private const string No = "sound: Sounds/URHURH_0";

    private static Game Play()
    {
        Game game = new Game();
        game.StartLevel();
        return game;
    }

    /// <summary>The copy of a particle prefab shown in the scene, or null.</summary>
    private static Transform Particle(string path)
    {
        // Unity names an instantiated copy after its prefab with (Clone) appended, so the path
        // plus that suffix finds the copy.
        return Host.Components<Transform>().Find(t => t.name == path + "(Clone)");
    }

    private static bool Heard(List<string> output, string sound)
    {
        // This is a prefix match, so a sound given without its numbered ending matches any of its
        // variants.
        return output.Exists(line => line.StartsWith(sound));
    }

    private static void Near(Vector3 expected, Vector3 actual)
    {
        // The two vectors must differ by less than 0.001 in length; otherwise the message shows
        // both.
        Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + ", got " + actual);
    }

    [Fact]
    public void GrassOfADestructibleKindGoesWithSoundAndParticleAStaticKindSaysNo()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        level.Grass(HippoObjectType.TriangleGrass, new Vector3(-2f, 0f, 0f)).transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
        // Renamed so that Loaded can tell it apart from the first grass.
        level.Grass(HippoObjectType.SquaredGrassStatic, new Vector3(2f, 0f, 0f)).name = "StaticGrass";
        Game game = Play();
        GameObject grass = Level.Loaded("Grass"), still = Level.Loaded("StaticGrass");

        List<string> output = game.TapAt(grass.transform.position);
        Assert.False(grass.active);
        Assert.True(Heard(output, "sound: Sounds/Hippo_Grass_tr0"));
        // The triangle's particle rises 0.35 along its own up (here -x), in front of it.
        Near(new Vector3(-2.35f, 0f, -1f), Particle("Particles/ParticleGrass").position);

        // The static kind stays in place and refuses the tap.
        output = game.TapAt(still.transform.position);
        Assert.True(still.active);
        Assert.True(Heard(output, No));
    }

    [Fact]
    public void ATapBreaksOnlyTheBreakableKindsOfGrassAndWood()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        // A plank with a fixed point is not a breakable kind, so a tap on it only refuses.
        level.Wood(HippoObjectType.WoodBigWithFixedPoint, Vector3.zero);
        Game game = Play();

        List<string> output = game.TapAt(Vector3.zero);
        Assert.True(Level.Loaded("Wood").active);
        Assert.True(Heard(output, No));
    }

    [Fact]
    public void PlainPlankBreaksWithSoundAndParticle()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        // Turned 30° so that the particle's rotation can be compared with the plank's.
        level.Wood(HippoObjectType.WoodSmall, new Vector3(1f, 1f, 0f)).transform.localRotation = Quaternion.Euler(0f, 0f, 30f);
        Game game = Play();
        GameObject wood = Level.Loaded("Wood");

        List<string> output = game.TapAt(wood.transform.position);
        Assert.False(wood.active);
        Assert.True(Heard(output, "sound: Sounds/Hippo_Wood_tr0"));
        Transform particle = Particle("Particles/ParticleWood");
        // The wood particle sits at the plank's centre, moved to z -1, with no offset along the
        // plank.
        Near(new Vector3(1f, 1f, -1f), particle.position);
        Assert.Equal(wood.transform.rotation, particle.rotation);
    }

    [Fact]
    public void PlankWithAFixedPointCreaksOnceWhenItsSpinRisesPastSixTenths()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        level.WoodWithFixedPoint(HippoObjectType.WoodStandartWithFixedPoint, Vector3.zero);
        Game game = Play();
        Rigidbody plank = Level.Loaded("Wood").rigidbody;

        // A spin of 0.5 stays below 0.6 and makes no creak; 1 crosses the line once, and a whole
        // second of steady spin still yields a single sound at volume 0.3.
        plank.angularVelocity = new Vector3(0f, 0f, 0.5f);
        Assert.Empty(Game.Sounds(game.Run("wait 0.1")));
        plank.angularVelocity = new Vector3(0f, 0f, 1f);
        List<string> sounds = Game.Sounds(game.Run("wait 1"));
        Assert.Single(sounds);
        Assert.Matches(@"Sounds/skrip_rotate_0\d \(volume 0\.3\)$", sounds[0]);
    }

    [Fact]
    public void KernelsFirstTapCutsItsRopeLaterTapsSayNo()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        level.Kernel(new Vector3(0f, -1f, 0f));
        Game game = Play();
        GameObject kernel = Level.Loaded("Kernel"), rope = Level.Loaded("Rope");

        List<string> output = game.TapAt(kernel.transform.position);
        // Unity's == null also holds for destroyed objects, which is how the rope's removal shows.
        Assert.True(kernel.GetComponent<HingeJoint>() == null);
        Assert.True(rope == null);
        Assert.Contains("sound: Sounds/Hippo_Ball_rope", output);

        // With its rope gone, a second tap only refuses.
        output = game.TapAt(kernel.transform.position);
        Assert.True(Heard(output, No));
    }

    [Theory]
    [InlineData("Kernel", 1.1f, "sound: Sounds/Hippo_Ball_Snow")]
    [InlineData("Kernel", 0.9f, null)]
    [InlineData("Rock", 1.1f, "sound: Sounds/Hippo_rock_0")]
    [InlineData("Rock", 0.9f, null)]
    public void KernelAndRockSoundOnlyWhenTheyLandFasterThanOne(string piece, float speed, string sound)
    {
        // The theory's arguments go to World.Isolate so that the isolated run gets the same case.
        if (World.Isolate(this, new object[] { piece, speed, sound })) return;
        Level level = new Level();
        level.Piece(piece, Vector3.zero);
        level.Piece("Ground", new Vector3(0f, -1f, 0f));
        Game game = Play();
        GameObject body = Level.Loaded(piece);

        // The speed is set one step before the contact so that the piece still has it when the hit
        // arrives; 1.1 makes a sound and 0.9 is silent.
        body.rigidbody.velocity = new Vector3(0f, -speed, 0f);
        game.Run("wait 0.02");
        Host.Send(body, "OnCollisionEnter", Level.Hit(Level.Loaded("Ground"), Vector3.up));
        List<string> sounds = Game.Sounds(game.Run("wait 0.02"));
        // When no sound is expected, the check is that no sound line came out at all.
        Assert.Equal(sound != null, Heard(sounds, sound ?? "sound: "));
    }

    [Fact]
    public void CageThatLandsOnTheHippoHoldsItUntilATapFreesIt()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        level.Hippo(new Vector3(0f, -1f, 0f));
        level.Cage(new Vector3(0f, 1f, 0f));
        Game game = Play();
        GameObject hippo = Level.Loaded("Hippo"), cage = Level.Loaded("Cage");

        // The hit's normal points up from the hippo into the cage above it.
        Host.Send(cage, "OnCollisionEnter", Level.Hit(hippo, Vector3.up));
        game.Run("wait 0.02");
        // The caught hippo is made inactive, parented to the cage and moved to the cage's
        // position.
        Assert.False(hippo.active);
        Assert.Same(cage.transform, hippo.transform.parent);
        Near(cage.transform.position, hippo.transform.position);

        List<string> output = game.TapAt(cage.transform.position);
        output.AddRange(game.Run("wait 0.02"));
        Assert.True(hippo.active);
        // Once freed, the hippo goes back under the current level's transform.
        Assert.Same(Info.LevelController.CURRENT_LEVEL_TRANSFORM, hippo.transform.parent);
        Assert.False(cage.active);
        Assert.Contains("sound: Sounds/Cage_Sound", output);
        Assert.NotNull(Particle("Particles/ParticleCage"));
    }

    [Fact]
    public void CageThatLandsOnARedSmileyHoldsItAndATapSaysNo()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        level.Red(new Vector3(0f, -1f, 0f));
        level.Cage(new Vector3(0f, 1f, 0f));
        Game game = Play();
        GameObject red = Level.Loaded("RED"), cage = Level.Loaded("Cage");
        Cage script = cage.GetComponent<Cage>();

        Host.Send(cage, "OnCollisionEnter", Level.Hit(red, Vector3.up));
        game.Run("wait 0.02");
        Assert.False(red.active);
        // The cage swaps its empty look for the one holding a smiley.
        Assert.False(script.EmptyTexture.active);
        Assert.True(script.RedCacheTexture.active);

        List<string> output = game.TapAt(cage.transform.position);
        output.AddRange(game.Run("wait 0.02"));
        // A cage holding a smiley cannot be opened.
        Assert.True(Heard(output, No));
        Assert.True(cage.active);
    }

    [Fact]
    public void BombIsGrabbedByATouchLightsItsFuseAndIsDragged()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        level.Bomb(new Vector3(-2f, 0f, 0f), 3f);
        Game game = Play();
        GameObject bomb = Level.Loaded("Bomb");
        Extensions.Audio.IAudioSource fuse = Main.Player.GetSource(SourceType.BombSource);

        // A press, not a tap, grabs the bomb: its fuse sound loops and the bomb turns kinematic
        // while held.
        List<string> output = game.Run("press " + Game.At(bomb.transform.position));
        Assert.Contains("sound: Sounds/sparkler", output);
        Assert.True(fuse.isPlaying && fuse.loop);
        Assert.True(bomb.rigidbody.isKinematic);

        game.Run("move " + Game.At(new Vector3(1f, 1f, 0f)) + "\nrelease\nwait 0.02");
        // After the drag to (1, 1) and the release, the bomb rests within 0.2 of that point and is
        // a free body again.
        Assert.InRange(bomb.transform.position.x, 0.8f, 1.2f);
        Assert.InRange(bomb.transform.position.y, 0.8f, 1.2f);
        Assert.False(bomb.rigidbody.isKinematic);

        // The fuse burns out 0.4 s before the explosion.
        game.Run("wait 2.4");
        // With a 3 s timer the fuse stops at 2.6 s; press and drag took 0.02 s, so at 2.42 s it
        // still burns and at 2.62 s it is out.
        Assert.True(fuse.isPlaying);
        game.Run("wait 0.2");
        Assert.False(fuse.isPlaying);
    }

    [Fact]
    public void BombsCountdownSoundLoopsWhileAnyFuseBurnsAndEndsWithTheLevel()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        level.Bomb(new Vector3(-2f, 0f, 0f), 2f);
        level.Bomb(new Vector3(2f, 0f, 0f), 3f).name = "LaterBomb";
        Game game = Play();

        // Timers of 2 s and 3 s, with the two taps 0.5 s apart.
        game.TapAt(new Vector3(-2f, 0f, 0f));
        game.Run("wait 0.5");
        game.TapAt(new Vector3(2f, 0f, 0f));
        // The first fuse burns out at 1.6 s, the later one at about 3.2 s.
        game.Run("wait 1.2");
        // At 1.7 s the first fuse is out, but the later bomb's fuse keeps the shared source
        // playing.
        Assert.True(Level.Loaded("LaterBomb").GetComponent<Bomb>().Activated);
        Assert.True(Main.Player.GetSource(SourceType.BombSource).isPlaying);

        // A restart from the pause menu while that fuse burns.
        game.Run("tap 36 36\nwait 1\ntap 60 165\nwait 1");
        // Restarting the level stops the countdown source even though a fuse was still burning.
        Assert.False(Main.Player.GetSource(SourceType.BombSource).isPlaying);
    }

    [Fact]
    public void BombExplodesOnTimeAndPushesTheBodiesNearIt()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        level.Bomb(Vector3.zero, 1f);
        // Both bodies weigh 2, which shows how each one's push relates to its mass.
        level.Hippo(new Vector3(2f, 0f, 0f)).GetComponent<Rigidbody>().mass = 2f;
        level.Body("Crate", new Vector3(-3f, 0f, 0f), 2f);
        Game game = Play();
        GameObject bomb = Level.Loaded("Bomb");
        Rigidbody hippo = Level.Loaded("Hippo").rigidbody, crate = Level.Loaded("Crate").rigidbody;

        game.TapAt(Vector3.zero);
        // With a 1 s timer the bomb is still there at 0.9 s and gone by 1.1 s.
        game.Run("wait 0.9");
        Assert.True(bomb.active);
        List<string> output = game.Run("wait 0.2");
        Assert.False(bomb.active);
        Assert.True(Heard(output, "sound: Sounds/Explosion_Bomb"));
        // Power 100 over one 0.02 s step, falling off to nothing at radius 5; the hippo gets
        // 0.6 of the power times its mass, so its push does not depend on its mass.
        Near(new Vector3(100f * 0.6f * 0.02f * (1f - 2f / 5f), 0f, 0f), hippo.velocity);
        // The crate, 3 away, gets 100 × 0.02 × (1 − 0.6) = 0.8 divided by its mass of 2, which is
        // -0.4 along x.
        Near(new Vector3(-100f * 0.02f * (1f - 3f / 5f) / 2f, 0f, 0f), crate.velocity);
    }

    [Theory]
    [InlineData(3.5f, 0f, true)]
    [InlineData(3.4f, 0f, false)]
    [InlineData(0f, 1.75f, true)]
    public void BombExplodesOnAHitOfForceSevenOrMore(float bombSpeed, float rockSpeed, bool explodes)
    {
        if (World.Isolate(this, new object[] { bombSpeed, rockSpeed, explodes })) return;
        Level level = new Level();
        // A 10 s timer keeps the fuse out of the test, so only the hit can set the bomb off.
        level.Bomb(Vector3.zero, 10f);
        // A 2 x 2 x 1 rock weighs 4: its part of the force is its speed times its mass.
        level.Rock(HippoObjectType.SquaredRock, new Vector3(0f, -1.5f, 0f)).transform.localScale = new Vector3(2f, 2f, 1f);
        Game game = Play();
        GameObject bomb = Level.Loaded("Bomb"), rock = Level.Loaded("Rock");

        // A bomb speed of 3.5 reaches 7 and 3.4 falls short, so the cases put the bomb's part at
        // twice its speed; the rock at 1.75 gives 1.75 × 4 = 7.
        bomb.rigidbody.velocity = new Vector3(0f, -bombSpeed, 0f);
        rock.rigidbody.velocity = new Vector3(0f, rockSpeed, 0f);
        game.Run("wait 0.02");
        Host.Send(bomb, "OnCollisionEnter", Level.Hit(rock, Vector3.up));
        List<string> output = game.Run("wait 0.04");
        Assert.Equal(!explodes, bomb.active);
        Assert.Equal(explodes, Heard(output, "sound: Sounds/Explosion_Bomb"));
    }

    [Fact]
    public void HipposEyesFollowAHeldTouch()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        level.Hippo(Vector3.zero);
        Game game = Play();
        Hippo hippo = Level.Loaded("Hippo").GetComponent<Hippo>();

        game.Run("press " + Game.At(new Vector3(3f, 0f, 0f)) + "\nwait 0.1");
        // A touch to the right moves both eyes right of x -0.134 and 0.134, and a touch to the
        // left moves both left of them.
        Assert.True(hippo.eyeLeft.localPosition.x > -0.134f && hippo.eyeRight.localPosition.x > 0.134f);
        game.Run("move " + Game.At(new Vector3(-3f, 0f, 0f)) + "\nwait 0.1");
        Assert.True(hippo.eyeLeft.localPosition.x < -0.134f && hippo.eyeRight.localPosition.x < 0.134f);
    }

    [Theory]
    [InlineData("Ground", 2.4f, new string[0])]
    [InlineData("Ground", 5f, new[] { @"Sounds/Hippo_Move_tr0\d \(volume 0\.13\)$" })]
    [InlineData("Ground", 9f, new[] { @"Sounds/Hippo_MoveB_0\d$", @"Sounds/Hippo_Move_tr0\d \(volume 0\.089\)$" })]
    [InlineData("Rock", 5f, new[] { @"Sounds/Hippo_rock_0\d \(volume 0\.433\)$" })]
    [InlineData("Ice", 5f, new string[0])]
    public void HipposImpactSoundFollowsItsSpeedAndWhatItHits(string other, float speed, string[] sounds)
    {
        if (World.Isolate(this, new object[] { other, speed, sounds })) return;
        Level level = new Level();
        level.Hippo(new Vector3(0f, 1f, 0f));
        level.Piece(other, new Vector3(0f, -1f, 0f));
        Game game = Play();
        GameObject hippo = Level.Loaded("Hippo");

        // At 2.4 no sound plays; at 9 the MoveB sound comes first and the move sound follows at a
        // lower volume; a rock answers with its own sound and ice with none.
        hippo.rigidbody.velocity = new Vector3(0f, -speed, 0f);
        game.Run("wait 0.02");
        Host.Send(hippo, "OnCollisionEnter", Level.Hit(Level.Loaded(other), Vector3.up));
        List<string> heard = Game.Sounds(game.Run("wait 0.02"));
        // Both the count and the order of the sounds must match the expected patterns.
        Assert.Equal(sounds.Length, heard.Count);
        for (int i = 0; i < sounds.Length; i++)
            Assert.Matches(sounds[i], heard[i]);
    }

    [Fact]
    public void HippoReachingTheHouseWinsTheLevel()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        level.Hippo(new Vector3(-1f, 0f, 0f));
        level.House(new Vector3(1f, 0f, 0f));
        Game game = Play();
        GameObject hippo = Level.Loaded("Hippo");

        // The house hits from -x, as in the end-of-level tests.
        Host.Send(hippo, "OnCollisionEnter", Level.Hit(Level.Loaded("House"), -Vector3.right));
        List<string> output = game.Run("wait 1.4");
        Assert.True(Heard(output, "sound: Sounds/Hippo_Home_0"));
        Assert.NotNull(Particle("Particles/HouseParticle"));
        Assert.False(hippo.active);
        // The win opens level 2 by 1.4 s, while the game window is still the only one open.
        Assert.Equal(2, Info.LevelController.Open_Levels);
        Assert.Equal(new[] { "GameWindow" }, game.Windows);
        game.Run("wait 0.2");
        Assert.Equal(new[] { "GameWinWindow" }, game.Windows);
    }

    [Fact]
    public void HipposSkinFollowsTheDefaultSexWhichThePauseMenusLookButtonChanges()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        level.Hippo(Vector3.zero);
        Game game = Play();
        Hippo hippo = Level.Loaded("Hippo").GetComponent<Hippo>();
        // The default look at start is the boy's skin, HippoGay.
        Assert.True(hippo.HippoGay.enabled);
        Assert.False(hippo.HippoGirl.enabled);

        // The pause button, then the look button, the fifth of the sliding panel.
        game.Run("tap 36 36\nwait 1\ntap 60 415");
        // One tap switches both the default sex and the live hippo's skins.
        Assert.Equal(Hippo.HippoSex.Girl, Hippo.DefaultSex);
        Assert.False(hippo.HippoGay.enabled);
        Assert.True(hippo.HippoGirl.enabled);

        // Restart, the panel's first button: the new hippo wears the chosen skin.
        game.Run("tap 60 165\nwait 1");
        // The restart builds a new hippo, so the test fetches it again.
        hippo = Level.Loaded("Hippo").GetComponent<Hippo>();
        Assert.False(hippo.HippoGay.enabled);
        Assert.True(hippo.HippoGirl.enabled);

        // Pressed again, the look button goes back to the boy.
        game.Run("tap 36 36\nwait 1\ntap 60 415");
        Assert.Equal(Hippo.HippoSex.Gay, Hippo.DefaultSex);
        // The hippo fetched after the restart switches back as well.
        Assert.True(hippo.HippoGay.enabled);
    }

    [Fact]
    public void RedSmileyBlinksForAMomentAtARandomTime()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        level.Red(Vector3.zero);
        Game game = Play();
        RED red = Level.Loaded("RED").GetComponent<RED>();
        Transform blink = red.Blink.transform, standart = red.Standart.transform;

        // The first blink comes 4 to 10 s after the smiley wakes.
        game.Run("wait 3.9");
        // Before the blink, the blink sprite shares the normal face's z; during the blink it sits
        // at a smaller z, in front of it.
        Assert.Equal(standart.position.z, blink.position.z);
        int front = 0;
        // Up to 350 steps of 0.02 s, which is 7 s and reaches 10.9 s, past the latest first blink;
        // the loop stops once a blink has been seen and has ended.
        for (int frame = 0; frame < 350 && (front == 0 || blink.position.z < standart.position.z); frame++)
        {
            game.Run("wait 0.02");
            if (blink.position.z < standart.position.z)
                front++;
        }
        // About 15 frames of 0.02 s make 0.3 s, inside 0.28 to 0.32.
        Assert.InRange(front * 0.02f, 0.28f, 0.32f);
        Assert.True(blink.position.z > standart.position.z);
    }

    [Theory]
    [InlineData(0f, 1.9f, false)]
    [InlineData(0f, 2.1f, true)]
    [InlineData(2.1f, 0f, true)]
    public void IceBreaksOnAHitFasterThanItsBreakSpeed(float iceSpeed, float otherSpeed, bool breaks)
    {
        if (World.Isolate(this, new object[] { iceSpeed, otherSpeed, breaks })) return;
        Level level = new Level();
        // The trigger keeps squared speeds: a break speed of 4 breaks on a hit faster than 2.
        level.Ice(Vector3.zero, 4f);
        level.Piece("Ball", new Vector3(0f, 1f, 0f));
        level.Piece("Ground", new Vector3(0f, -1f, 0f));
        Game game = Play();
        // The moving ball is the other body when it carries the speed; otherwise the other body is
        // the ground at rest.
        GameObject ice = Level.Loaded("Ice"), other = Level.Loaded(otherSpeed > 0f ? "Ball" : "Ground");

        ice.rigidbody.velocity = new Vector3(0f, -iceSpeed, 0f);
        if (otherSpeed > 0f)
            other.rigidbody.velocity = new Vector3(0f, -otherSpeed, 0f);
        // The trigger hears of the other body before the ice's own collision; 1.9² = 3.61 stays
        // under 4, while 2.1² = 4.41 breaks the ice whichever body is moving.
        Host.Send(ice.transform.FindChild("IceTrigger").gameObject, "OnTriggerEnter", other.GetComponent<Collider>());
        Host.Send(ice, "OnCollisionEnter", Level.Hit(other, Vector3.up));
        List<string> output = game.Run("wait 0.02");
        // Broken ice is destroyed, so Unity's null check holds.
        Assert.Equal(breaks, ice == null);
        Assert.Equal(breaks, Heard(output, "sound: Sounds/Hippo_ice_0"));
        Assert.Equal(breaks, Particle("Particles/ParticleIce") != null);
    }

    [Theory]
    [InlineData(0f, -1f, true)]
    [InlineData(0.342f, 0.94f, true)]
    [InlineData(0.643f, -0.766f, false)]
    public void SpringThrowsBackWhatHitsItsFaceWithinThirtyDegrees(float normalX, float normalY, bool throws)
    {
        if (World.Isolate(this, new object[] { normalX, normalY, throws })) return;
        Level level = new Level();
        level.Spring(Vector3.zero);
        level.Body("Ball", new Vector3(0f, 1f, 0f), 3f);
        Game game = Play();
        Rigidbody ball = Level.Loaded("Ball").rigidbody;

        // (0, -1) is square to the face, (0.342, 0.94) is 20° off the vertical and (0.643, -0.766)
        // is 40° off it, past the 30° limit.
        Vector3 normal = new Vector3(normalX, normalY, 0f);
        Host.Send(Level.Loaded("Spring"), "OnCollisionEnter", Level.Hit(ball.gameObject, normal));
        List<string> output = game.Run("wait 0.5");
        // Strength 100 times the body's mass over one 0.02 s step, against the contact normal.
        Near(throws ? -normal * 100f * 0.02f : Vector3.zero, ball.velocity);
        // Only a throw plays the spring sound.
        Assert.Equal(throws, output.Contains("sound: Sounds/SpringNEW"));
    }

    [Theory]
    [InlineData("Hippo", true)]
    [InlineData("Bomb", true)]
    [InlineData("Rock", false)]
    public void TeleportCarriesATeleportableBodyToItsOtherPointAndNotStraightBack(string piece, bool carried)
    {
        if (World.Isolate(this, new object[] { piece, carried })) return;
        Level level = new Level();
        // The body starts 1 above the first point, so a carry shows as a move onto that point.
        Vector3 first = new Vector3(-2f, 0f, 0f), second = new Vector3(2f, 0f, 0f), start = new Vector3(-2f, 1f, 0f);
        level.Teleport(first, second);
        level.Piece(piece, start);
        Game game = Play();
        GameObject body = Level.Loaded(piece);
        Transform teleport = Level.Loaded("Teleport").transform;
        Collider collider = body.GetComponent<Collider>();

        Host.Send(teleport.FindChild("FirstPoint").gameObject, "OnTriggerEnter", collider);
        // After 0.2 s a carried body sits at the first point with its collider off, and a rock
        // stays where it was.
        game.Run("wait 0.2");
        Near(carried ? first : start, body.transform.position);
        Assert.Equal(!carried, collider.enabled);
        // By 0.62 s the body has arrived at the second point, with its collider and physics back
        // on.
        game.Run("wait 0.42");
        Near(carried ? second : start, body.transform.position);
        Assert.True(collider.enabled);
        Assert.False(body.rigidbody.isKinematic);
        if (!carried)
            return;

        // Entering the second point right after arriving must not send the body back.
        Host.Send(teleport.FindChild("SecondPoint").gameObject, "OnTriggerEnter", collider);
        game.Run("wait 0.7");
        Near(second, body.transform.position);
    }

    [Fact]
    public void WindDrivenSpinsUnderItsTorqueUpToItsMaximum()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        level.WindDriven(Vector3.zero, 10f, 3f);
        Game game = Play();
        Rigidbody rotor = Level.Loaded("WindDriven").rigidbody;

        Vector3 spin = rotor.angularVelocity;
        game.Run("wait 0.1");
        // A torque of 10 over 0.1 s adds 1 to the spin about z.
        Near(spin + new Vector3(0f, 0f, 10f * 0.1f), rotor.angularVelocity);
        game.Run("wait 1");
        // After one more second the spin has stopped rising at the maximum of 3.
        Near(new Vector3(0f, 0f, 3f), rotor.angularVelocity);
    }

    [Fact]
    public void FallOnTouchFallsWhenTapped()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        level.FallOnTouch(Vector3.zero);
        Game game = Play();
        Rigidbody body = Level.Loaded("FallOnTouch").rigidbody;

        game.TapAt(Vector3.zero);
        // A tap turns on its gravity and ends its kinematic state.
        Assert.True(body.useGravity);
        Assert.False(body.isKinematic);
    }

    [Fact]
    public void NoOnClickSaysNo()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        level.NoOnClick(Vector3.zero);
        Game game = Play();

        Assert.True(Heard(game.TapAt(Vector3.zero), No));
    }

    [Fact]
    public void WhatFallsOutGoesAndTheHippoFallingOutEndsTheLevel()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        level.Hippo(new Vector3(-1f, 0f, 0f));
        level.Rock(HippoObjectType.SquaredRock, new Vector3(1f, 0f, 0f));
        level.DestroyOnFall(new Vector3(0f, -2f, 0f));
        Game game = Play();
        GameObject hippo = Level.Loaded("Hippo"), rock = Level.Loaded("Rock"), fallOut = Level.Loaded("FallOut");

        Host.Send(fallOut, "OnTriggerEnter", rock.GetComponent<Collider>());
        // The fall-out trigger removes a rock at once and without a sound.
        Assert.False(rock.active);
        Assert.Empty(Game.Sounds(game.Run("wait 1")));

        Host.Send(fallOut, "OnTriggerEnter", hippo.GetComponent<Collider>());
        Assert.False(hippo.active);
        // The hippo's fall plays the disappear sound and brings game over 1.6 s later, as the
        // smiley does.
        Assert.Contains("sound: Sounds/Disappear_tr03", game.Run("wait 1.4"));
        Assert.Equal(new[] { "GameWindow" }, game.Windows);
        game.Run("wait 0.2");
        Assert.Equal(new[] { "GameOverWindow" }, game.Windows);
    }

    [Fact]
    public void GuiTimeStartsResetsAndStopsItsLabel()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        level.GuiTime(0.5f, 0.9f);
        Game game = Play();
        GameObject label = Level.Loaded("GuiTime");
        GUIText text = label.GetComponent<GUIText>();

        GuiTime.Start();
        // Start puts the label at its set position.
        Assert.Equal(new Vector3(0.5f, 0.9f, 0f), label.transform.position);
        game.Run("wait 2");
        Assert.Equal("Time: 2", text.text);
        // Reset sets the count back to zero without stopping the clock.
        GuiTime.Reset();
        game.Run("wait 1");
        Assert.Equal("Time: 1", text.text);

        // Stop returns the elapsed time, about 1 s here, and moves the label off to (-10, -10),
        // where its text stays frozen.
        Assert.InRange(GuiTime.Stop(), 0.99f, 1.01f);
        Assert.Equal(new Vector3(-10f, -10f, 0f), label.transform.position);
        game.Run("wait 1");
        Assert.Equal("Time: 1", text.text);
        // Reset while the label is off screen starts it again.
        GuiTime.Reset();
        Assert.Equal(new Vector3(0.5f, 0.9f, 0f), label.transform.position);
    }

    [Fact]
    public void WoodWidthFixedPointPlacesItsHingeOnlyWhenTheGameIsNotPlaying()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        level.WoodWithFixedPoint(HippoObjectType.WoodBigWithFixedPoint, new Vector3(1f, 0f, 0f)).transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
        Game game = Play();
        GameObject wood = Level.Loaded("Wood");
        HingeJoint hinge = wood.GetComponent<HingeJoint>();
        Transform cylinder = wood.transform.FindChild("Cylinder");

        game.Run("wait 0.1");
        // While the game is playing, the hinge anchor stays at zero and the cylinder stays at the
        // plank's centre.
        Assert.Equal(Vector3.zero, hinge.anchor);
        Near(wood.transform.position, cylinder.position);

        // With isPlaying false, the next frame sets the anchor, the axis and the mass.
        Application.isPlaying = false;
        game.Run("wait 0.02");
        // The local anchor -0.4 along x, times the length of 2, gives the 0.8, and the quarter
        // turn points local x along world y.
        Assert.Equal(new Vector3(-0.4f, 0f, 0f), hinge.anchor);
        Assert.Equal(Vector3.forward, hinge.axis);
        Assert.Equal(1f, wood.rigidbody.mass);
        // The plank is 2 long and turned a quarter: its pivot is 0.8 below its centre.
        Near(new Vector3(1f, -0.8f, 0f), cylinder.position);
    }

    [Theory]
    [InlineData("Rock", HippoObjectType.CylinderRock, 2f, 1f, 1f, 3.14159f)]
    [InlineData("Rock", HippoObjectType.SquaredRock, 2f, 1f, 0.5f, 1f)]
    [InlineData("Rock", HippoObjectType.TriangleRock, 2f, 1f, 0.5f, 1f)]
    [InlineData("Rock", HippoObjectType.Cage, 2f, 2f, 2f, 1f)]
    [InlineData("Wood", HippoObjectType.WoodStandart, 2f, 0.5f, 1f, 0.46667f)]
    [InlineData("Ice", HippoObjectType.Ice, 2f, 1f, 0.5f, 0.6f)]
    [InlineData("Kernel", HippoObjectType.Kernel, 2f, 1f, 1f, 19.26843f)]
    [InlineData("RED", HippoObjectType.Red, 1f, 1f, 1f, 0.75f)]
    public void MassFollowsThePiecesShapeAndMaterial(string piece, HippoObjectType type, float x, float y, float z, float mass)
    {
        if (World.Isolate(this, new object[] { piece, type, x, y, z, mass })) return;
        Level level = new Level();
        // Rocks and wood take their kind from the type; other pieces are built by name.
        GameObject part = piece == "Rock" ? level.Rock(type, Vector3.zero)
            : piece == "Wood" ? level.Wood(type, Vector3.zero) : level.Piece(piece, Vector3.zero);
        part.transform.localScale = new Vector3(x, y, z);
        Game game = Play();

        // A squared rock of 2 × 1 × 0.5, volume 1, weighs 1, and so does a triangle of that size;
        // a 2 × 2 × 2 cage still weighs 1; ice of volume 1 weighs 0.6 and a wood plank of volume 1
        // weighs 0.46667. The masses are compared to four decimal places.
        Assert.Equal(mass, Level.Loaded(piece).rigidbody.mass, 4);
    }
}
