/*
 * Drives the example game through xUnit without a screen: each test starts from a reset engine
 * whose scene builder is Scene.Build, with console output captured, talking turned off and the
 * random seed fixed to 0, so runs repeat. The tests then press and release at screen points,
 * advance time with Engine.Run or Engine.Frame, and check positions, animations, prefs, the loaded
 * level and the captured log. The engine's state is static and shared by every test, so parallel
 * test runs are switched off for the whole assembly.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the example's scene into a fresh engine and runs its frames, as the host does.
/// Screen points are the README's.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Receives everything written to the console, so tests can look for lines such as OpenURL or a
    /// balloon's sound message.
    /// </summary>
    private readonly StringWriter log = new StringWriter();

    /// <summary>
    /// xUnit creates a new instance for each test, so this setup runs once per test; BuildScene is
    /// assigned before Load so that the main level is built by Scene.Build.
    /// </summary>
    public JobTests()
    {
        Engine.Reset();
        Console.SetOut(this.log);
        anim.talk = false;
        UnityEngine.Random.seed = 0;
        Engine.BuildScene = Scene.Build;
        JobTests.Load("main");
    }

    /// <summary>
    /// Loads the level, then runs 0.1 seconds before returning, so tests look at the scene after
    /// its first frames rather than right after the load call.
    /// </summary>
    private static void Load(string level)
    {
        Application.LoadLevel(level);
        Engine.Run(0.1f);
    }

    /// <summary>
    /// The press lasts exactly one frame; callers that need what follows the release run another
    /// frame or Engine.Run afterwards.
    /// </summary>
    private static void Tap(float x, float y)
    {
        Engine.Down(x, y);
        Engine.Frame();
        Engine.Up();
    }

    private static Component Get(string name, Type type)
    {
        return GameObject.Find(name).GetComponent(type);
    }

    /// <summary>
    /// Picks the first pet whose anim is enabled; the running dog's anim is off, so the pet found
    /// here is the standing one.
    /// </summary>
    private static anim Standing()
    {
        return (anim) Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(anim)), pet => ((anim) pet).enabled);
    }

    [Fact]
    public void PetSpawnsTheSavedPetAndTheDogAtFirstLaunch()
    {
        Assert.Equal("Dog", PlayerPrefs.GetString("pet"));
        GameObject runner = GameObject.Find("Dog(Clone)");
        // The runner faces 90 degrees with anim off, while the standing pet faces 180 degrees with
        // anim2 off.
        Assert.Equal(90f, runner.transform.eulerAngles.y);
        Assert.False(((anim) runner.GetComponent(typeof(anim))).enabled);
        anim standing = JobTests.Standing();
        Assert.Equal(180f, standing.transform.eulerAngles.y);
        Assert.False(((anim2) standing.GetComponent(typeof(anim2))).enabled);
        // Changing the pref and reloading gives an owl as the standing pet, so the pet pref picks
        // it at load time.
        PlayerPrefs.SetString("pet", "Owl");
        JobTests.Load("main");
        Assert.Equal("Owl(Clone)", JobTests.Standing().name);
    }

    [Fact]
    public void ATapMakesTheWalkingPetJumpAndWalkAgain()
    {
        GameObject pet = GameObject.Find("Dog(Clone)");
        Assert.True(pet.animation.IsPlaying("Walk Dog"));
        // Half a second after the tap, the pet is above -3 with the walk stopped and a sound
        // playing; 0.7 seconds later it is back at -3.5 (to three decimals), with JumpTest
        // disabled and the walk playing again.
        JobTests.Tap(700f, 300f);
        Engine.Run(0.5f);
        Assert.True(pet.transform.position.y > -3f);
        Assert.False(pet.animation.IsPlaying("Walk Dog"));
        Assert.True(pet.audio.isPlaying);
        Engine.Run(0.7f);
        Assert.Equal(-3.5f, pet.transform.position.y, 3);
        Assert.False(((JumpTest) pet.GetComponent(typeof(JumpTest))).enabled);
        Assert.True(pet.animation.IsPlaying("Walk Dog"));
    }

    [Fact]
    public void AClickMakesTheStandingPetTalkThenIdle()
    {
        // One more frame after the tap comes before the check; after a further 1.1 seconds, Idle
        // plays in place of Talk.
        JobTests.Tap(256f, 168f);
        Engine.Frame();
        anim pet = JobTests.Standing();
        Assert.True(pet.animation.IsPlaying("Talk Dog"));
        Assert.True(pet.audio.isPlaying);
        Engine.Run(1.1f);
        Assert.True(pet.animation.IsPlaying("Idle Dog"));
    }

    [Fact]
    public void ABalloonFliesLeftAndPopsWhenItTouchesThePetWhileAFingerIsDown()
    {
        // Holding a finger down for 2 seconds lets the balloon reach the pet, which hides its
        // renderer and shows its effect child; 1.6 seconds later Assert.False(balloon) passes
        // through Object's conversion to bool, which gives false once the object is destroyed.
        GameObject balloon = GameObject.Find("Baloon(Clone)");
        Assert.Equal("A", balloon.renderer.material.mainTexture.name);
        Engine.Down(700f, 300f);
        Engine.Run(2f);
        Engine.Up();
        Assert.False(balloon.renderer.enabled);
        Assert.True(balloon.transform.FindChild("effect").gameObject.activeSelf);
        Engine.Run(1.6f);
        Assert.False(balloon);
        Assert.Contains("Baloon(Clone) plays sound A to Z", this.log.ToString());
    }

    [Fact]
    public void ABalloonPassesThePetWithNoFingerDown()
    {
        GameObject balloon = GameObject.Find("Baloon(Clone)");
        // With no press, 3 seconds carry the balloon past x = -6.25 and it stays visible.
        Engine.Run(3f);
        Assert.True(balloon.transform.position.x < -6.25f);
        Assert.True(balloon.renderer.enabled);
    }

    [Fact]
    public void BalloonsComeOnAboutSevenInTenTicksAndTheirLettersWrapAfterZ()
    {
        ((baloon) JobTests.Get("Baloon", typeof(baloon))).baloonId = 24;
        // The first balloon, spawned at load, is already A; starting the id at 24 makes the next
        // ones Y and Z, then A again, so the letters begin AYZA, and 40 seconds give between 10
        // and 18 balloons.
        Engine.Run(40f);
        string letters = string.Empty;
        foreach (UnityEngine.Object balloon in UnityEngine.Object.FindObjectsOfType(typeof(baloon)))
        {
            if (balloon.name == "Baloon(Clone)")
            {
                letters += ((baloon) balloon).renderer.material.mainTexture.name;
            }
        }
        Assert.StartsWith("AYZA", letters);
        Assert.InRange(letters.Length, 10, 18);
        // The spawner, then the balloons A, Y and Z.
        Assert.Equal(26f, ((baloon) UnityEngine.Object.FindObjectsOfType(typeof(baloon))[3]).time_end);
    }

    [Fact]
    public void AButtonClickWritesPrefsShowsAndHidesPanelsAndOpensLinks()
    {
        // One second runs first; the tap at (728, 456) then awards 10 points and sets music to 1
        // with no extra frame.
        Engine.Run(1f);
        JobTests.Tap(728f, 456f);
        Assert.Equal(10f, PlayerPrefs.GetFloat("points"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("music"));
        // The tap at (544, 168) gives Shop full scale and shrinks Welcome to zero within 0.2
        // seconds.
        JobTests.Tap(544f, 168f);
        Engine.Run(0.2f);
        Assert.Equal(new Vector3(1f, 1f, 1f), GameObject.Find("Shop").transform.localScale);
        Assert.Equal(Vector3.zero, GameObject.Find("Welcome").transform.localScale);
        // One button logs two links and then shrinks itself to zero.
        JobTests.Tap(472f, 168f);
        Engine.Frame();
        Assert.Contains("OpenURL http://example.org", this.log.ToString());
        Assert.Contains("OpenURL fb://kidspets", this.log.ToString());
        Assert.Equal(Vector3.zero, GameObject.Find("LinksButton").transform.localScale);
    }

    [Fact]
    public void APurchaseLoadsItsSceneAndDeductsItsCost()
    {
        // The first tap earns 10 points; the purchase at (400, 24) costs 3, which leaves 7, and
        // loads the shop level.
        JobTests.Tap(728f, 456f);
        JobTests.Tap(400f, 24f);
        Engine.Run(0.2f);
        Assert.Equal("shop", Application.loadedLevelName);
        Assert.Equal(7f, PlayerPrefs.GetFloat("points"));
    }

    [Fact]
    public void APurchaseShortOfPointsSaysSoAndLoadsNothing()
    {
        // With only 2 points, the purchase shows a message, stays on main and leaves the 2 points
        // as they were.
        PlayerPrefs.SetFloat("points", 2f);
        JobTests.Tap(400f, 24f);
        Engine.Run(0.5f);
        Assert.Equal("not enough points", ((TextMesh) JobTests.Get("Message", typeof(TextMesh))).text);
        Assert.Equal("main", Application.loadedLevelName);
        Assert.Equal(2f, PlayerPrefs.GetFloat("points"));
    }

    [Fact]
    public void AButtonLoadsTheSceneThatAPrefNames()
    {
        // The same tap as in the talk test comes before the button at (328, 168), which then loads
        // park.
        JobTests.Tap(256f, 168f);
        JobTests.Tap(328f, 168f);
        Engine.Run(0.2f);
        Assert.Equal("park", Application.loadedLevelName);
    }

    [Fact]
    public void AButtonWithAClickSoundLoadsOnlyOnceTheSoundEnds()
    {
        // After 0.3 seconds the cat has not appeared, and by 0.8 seconds in all it has, so the
        // load waits until the click sound ends somewhere in between.
        JobTests.Tap(24f, 456f);
        Engine.Run(0.3f);
        Assert.Null(GameObject.Find("Cat(Clone)"));
        Engine.Run(0.5f);
        Assert.NotNull(GameObject.Find("Cat(Clone)"));
    }

    [Fact]
    public void TheResetButtonWipesTheSavesAndLoadsTheMenu()
    {
        // Points are earned first so the reset has something to wipe: afterwards they read 0 and
        // menu is loaded.
        JobTests.Tap(728f, 456f);
        JobTests.Tap(776f, 24f);
        Assert.Equal(0f, PlayerPrefs.GetFloat("points"));
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void AButtonTextureFollowsThePrefsAndTheLastMatchWins()
    {
        // With music set, PointsButton shows note; once points are earned too, it shows coin, so
        // when both prefs match, the later match decides.
        PlayerPrefs.SetFloat("music", 1f);
        Engine.Run(1f);
        Assert.Equal("note", GameObject.Find("PointsButton").renderer.material.mainTexture.name);
        JobTests.Tap(728f, 456f);
        Engine.Run(1f);
        Assert.Equal("coin", GameObject.Find("PointsButton").renderer.material.mainTexture.name);
    }

    [Fact]
    public void ButtonsArePinnedToTheScreenEdgesWithTheirOffset()
    {
        // Positions are compared as strings, which round to two decimals, so tiny float errors in
        // the edge placement don't fail the test.
        Assert.Equal(new Vector3(-7.83f, 4.5f, 0f).ToString(), GameObject.Find("CatButton").transform.position.ToString());
        Assert.Equal(new Vector3(7.83f, -4.5f, 0f).ToString(), GameObject.Find("ResetButton").transform.position.ToString());
        Assert.Equal(new Vector3(6.83f, 4.5f, 0f).ToString(), GameObject.Find("PointsButton").transform.position.ToString());
        Transform park = GameObject.Find("ParkButton").transform;
        Vector3 placed = park.position;
        ((class_button) park.GetComponent(typeof(class_button))).offset = new Vector2(1f, 1f);
        // Once the button is placed, a later change to its offset leaves it where it is for at
        // least 2 seconds.
        Engine.Run(2f);
        Assert.Equal(placed, park.position);
    }

    [Fact]
    public void APanelZoomsAndRotatesInThenPulsesWhenItsLifeEnds()
    {
        // At 0.2 seconds the panel is partway through its zoom and turn; by 1.7 seconds it rests
        // at (4, 2, 1), unrotated, with life 2; at 3.3 seconds it pulses wider than 4.4, and at
        // 3.8 seconds life is -1 and the scale is back to (4, 2, 1).
        Transform panel = GameObject.Find("Welcome").transform;
        Engine.Run(0.2f);
        Assert.InRange(panel.localScale.x, 0.1f, 3.9f);
        Assert.InRange(panel.eulerAngles.z, 1f, 359f);
        Engine.Run(1.5f);
        Assert.Equal(new Vector3(4f, 2f, 1f), panel.localScale);
        Assert.Equal(Vector3.zero, panel.eulerAngles);
        Assert.Equal(2f, ((class_tween) panel.GetComponent(typeof(class_tween))).life);
        Engine.Run(1.6f);
        Assert.True(panel.localScale.x > 4.4f);
        Engine.Run(0.5f);
        Assert.Equal(-1f, ((class_tween) panel.GetComponent(typeof(class_tween))).life);
        Assert.Equal(new Vector3(4f, 2f, 1f), panel.localScale);
    }

    [Fact]
    public void APanelShowsOnItsPrefTagAndZoomsOutOverAndOverAtItsEnd()
    {
        // Star begins at zero scale; with 10 points and a reload it grows to 1.5 within a second,
        // then over 60 frames its x scale dips to between 0.9 and 1 before it rises above 1 again.
        Engine.Run(0.1f);
        Assert.Equal(Vector3.zero, GameObject.Find("Star").transform.localScale);
        PlayerPrefs.SetFloat("points", 10f);
        JobTests.Load("main");
        Transform star = GameObject.Find("Star").transform;
        Engine.Run(1f);
        Assert.Equal(1.5f, star.localScale.x);
        float smallest = 9f;
        for (int i = 0; i < 60; i++)
        {
            Engine.Frame();
            smallest = Math.Min(smallest, star.localScale.x);
        }
        Assert.InRange(smallest, 0.9f, 1f);
        Assert.True(star.localScale.x > 1f);
    }
}
