/*
 * Drives Game with the same command lines that Program reads and asserts on the exact lines each
 * Run returns. Both the order of log lines within a frame and the place of watch lines after them
 * therefore matter. Game and the stub engine keep their state in statics that each new Game
 * resets, which is why the assembly turns off parallel test runs. InHouse brings a game to the
 * House scene with an empty log, and most tests start from it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Two frames load scene 1 and start LoadingScreen, Space loads scene 2, and one more frame
    /// lets the pause menu show and hide at start, leaving timeScale at 1.
    /// </summary>
    private static Game InHouse()
    {
        var game = new Game();
        game.Run("wait 0.25");
        game.Run("press Space");
        game.Run("wait 0.125");
        return game;
    }

    [Fact]
    public void SlidingDoorOpensOnEnterAndClosesOnExit()
    {
        var game = InHouse();
        // Within one frame the door's queued animation is reported before the slide sound.
        Assert.Equal(new[] { "SlidingDoor queues animation SlidingDoorAnimOpen", "DoorTrigger plays DoorSlide" }, game.Run("enter DoorTrigger"));
        Assert.Equal(new[] { "SlidingDoor queues animation SlidingDoorAnimClose", "DoorTrigger plays DoorSlide" }, game.Run("exit DoorTrigger"));
    }

    [Fact]
    public void LookingMeasuresTheDistanceAfterPausingAndResumingAtStart()
    {
        var game = new Game();
        game.Run("wait 0.25");
        game.Run("press Space");
        // Pausing and resuming both happen in the first House frame, so the cursor ends locked and
        // hidden and time runs on.
        Assert.Equal(new[] { "PauseMenuUI shown", "PauseMenuUI hidden", "cursor Locked", "cursor hidden" }, game.Run("wait 0.125"));
        Assert.Equal(1f, Time.timeScale);
        // Rope's near surface sits 1.5 ahead (centre at z 2.0, radius 0.5), and the watch reports
        // the new distance.
        Assert.Contains("distance ahead: 1.5", game.Run("look Rope 1.5"));
        Assert.Equal(1.5f, PlayerCasting.DistanceFromTarget);
    }

    [Fact]
    public void RopePromptFollowsTheDistanceAndESetsOffTheSequenceOnce()
    {
        var game = InHouse();
        Assert.Contains("RopePrompt shown", game.Run("look Rope 1.8"));
        // 1.9 still shows the prompt and 2.5 hides it, so the reach ends between them.
        Assert.DoesNotContain("RopePrompt hidden", game.Run("look Rope 1.9"));
        Assert.Contains("RopePrompt hidden", game.Run("look Rope 2.5"));
        game.Run("look Rope 1");
        // A name with no such object moves Rope aside; the ray then hits nothing and the prompt
        // goes.
        Assert.Contains("RopePrompt hidden", game.Run("look nothing 0"));
        game.Run("look Rope 1");
        Assert.Equal(new[] { "Hanging plays animation Suicide", "FadeCanvas plays animation introToAnotherScene", "RopePrompt hidden" }, game.Run("press E"));
        // A second E does nothing once the sequence has started.
        Assert.Empty(game.Run("press E"));
        // Frame counts: 18 silent frames, then Choking in the 19th; 63 silent, then LastBreath; 59
        // silent, then EndScreen within 2 frames, 18 s in all after E.
        Assert.Empty(game.Run("wait 2.25"));
        Assert.Equal(new[] { "RopeSound plays Choking" }, game.Run("wait 0.125"));
        Assert.Empty(game.Run("wait 7.875"));
        Assert.Equal(new[] { "RopeSound1 plays LastBreath" }, game.Run("wait 0.125"));
        Assert.Empty(game.Run("wait 7.375"));
        Assert.Equal(new[] { "scene 5 loaded", "House hidden", "EndScreen shown" }, game.Run("wait 0.25"));
    }

    [Fact]
    public void LoadingScreenSwitchesToTheNextSceneOnlyOnAKey()
    {
        var game = new Game();
        Assert.Contains("LoadingText text: Press Any Key...", game.Run("wait 0.25"));
        // Forty frames with no key press change nothing; only a key leaves the loading screen.
        Assert.Empty(game.Run("wait 5"));
        Assert.Equal(new[] { "scene 2 loaded", "LoadingScreen hidden", "House shown" }, game.Run("press Space"));
    }

    [Fact]
    public void ComputerOpensItsScreenWithinTwo()
    {
        var game = InHouse();
        Assert.DoesNotContain("ComputerPrompt shown", game.Run("look Computer 2.5"));
        Assert.Contains("ComputerPrompt shown", game.Run("look Computer 2"));
        // The prompt shows at 2 but not at 2.5; E then opens the screen, frees the cursor and
        // disables the player's movement.
        Assert.Equal(new[] { "ScreenUI shown", "cursor None", "cursor texture ComputerCursor", "cursor shown", "FirstPersonController on FPSController disabled" },
            game.Run("press E"));
    }

    [Fact]
    public void WiresAreRepairedOnceWithTheTapeInHand()
    {
        var game = InHouse();
        game.Run("button tape");
        Assert.Contains("RepairPrompt shown", game.Run("look Wires 1.8"));
        // All of the repair is reported in the frame of E, with the fusebox watch line last; a
        // second E gives nothing.
        Assert.Equal(new[] { "Wires plays Tape Duct pick-up", "WiresSound1 plays Sparks", "WiresSound2 plays NeedTape", "InteractiveWires hidden",
            "ObjectiveText text: Go up to the second floor", "RepairPrompt hidden", "fusebox on: True" }, game.Run("press E"));
        Assert.Empty(game.Run("press E"));
    }

    [Fact]
    public void WiresRefuseWithoutTheTape()
    {
        var game = InHouse();
        game.Run("button cross");
        Assert.Contains("NoTapePrompt shown", game.Run("look Wires 1"));
        Assert.Equal(new[] { "Wires plays NeedTape", "NoTapePrompt hidden" }, game.Run("press E"));
        // Picking the tape and then bare hands leaves the hand empty, so having picked the tape is
        // not enough.
        game.Run("button tape");
        game.Run("button hands");
        Assert.Contains("Wires plays NeedTape", game.Run("press E"));
    }

    [Fact]
    public void InventoryScreenOpensAndClosesWithI()
    {
        var game = InHouse();
        Assert.Equal(new[] { "InventoryUI shown", "FirstPersonController on FPSController disabled", "cursor None", "cursor shown" }, game.Run("press I"));
        Assert.Equal(new[] { "InventoryUI hidden", "cursor Locked", "cursor hidden", "FirstPersonController on FPSController enabled" }, game.Run("press I"));
    }

    [Fact]
    public void FlashlightTogglesWithAClickEachTime()
    {
        var game = InHouse();
        Assert.Equal(new[] { "SpotLight shown", "Flashlight plays FlashlightClick" }, game.Run("press F"));
        Assert.Equal(new[] { "SpotLight hidden", "Flashlight plays FlashlightClick" }, game.Run("press F"));
    }

    [Theory]
    [InlineData("key", "KeyModel", "Main_Door_Key", "Opens the main door")]
    [InlineData("screwdriver", "ScrewdriverModel", "Screwdriver", "A screwdriver")]
    [InlineData("tape", "TapeModel", "Tape Duct", "Mends wires")]
    [InlineData("fusekey", "FuseRoomKeyModel", "KeyToFuseRoom", "Opens the fuse room")]
    public void ItemButtonPutsOnlyThatItemInHand(string button, string model, string itemName, string information)
    {
        var game = InHouse();
        // Holding the cross first makes each case show the previous model hidden before the new
        // one is shown.
        game.Run("button cross");
        Assert.Equal(new[] { "CrossModel hidden", model + " shown", "InfoText text: " + information, "ItemsHolder plays " + itemName + " pick-up", "in hand: " + itemName },
            game.Run("button " + button));
    }

    [Fact]
    public void CrossSetsTheCapeSequenceAndBareHandsEmptyTheHand()
    {
        var game = InHouse();
        Assert.Equal(new[] { "CrossModel shown", "InfoText text: A wooden cross", "ItemsHolder plays Cross pick-up", "in hand: Cross", "black cape's cross sequence: True" },
            game.Run("button cross"));
        Assert.Equal(new[] { "CrossModel hidden", "InfoText text: Empty", "in hand: " }, game.Run("button hands"));
    }

    [Fact]
    public void EndScreenFreesTheCursorAndItsButtonLoadsTheMenu()
    {
        var game = InHouse();
        game.Run("look Rope 1");
        game.Run("press E");
        // wait 18.125 is 145 frames after E; the cursor is freed in the 146th.
        game.Run("wait 18.125");
        Assert.Equal(new[] { "cursor None", "cursor shown" }, game.Run("wait 0.125"));
        // Build index 0 has no root, so loading it leaves every root hidden.
        Assert.Equal(new[] { "scene 0 loaded", "EndScreen hidden" }, game.Run("button menu"));
    }

    [Fact]
    public void SecondFloorTriggerFiresOnceForThePlayerOnly()
    {
        var game = InHouse();
        var trigger = Engine.Objects.First(o => o.name == "SecondFloorTrigger");
        // Sent outside Run with Rope's collider, the trigger logs nothing, so it answers only the
        // player's collider.
        trigger.SendMessage("OnTriggerEnter", Engine.Objects.First(o => o.name == "Rope").GetComponent<Collider>());
        Assert.Empty(Engine.Log);
        Assert.Equal(new[] { "ObjectiveText text: Search the second floor", "SecondFloorTrigger hidden" }, game.Run("enter SecondFloorTrigger"));
        // The trigger hid itself, and Run sends nothing to an inactive trigger.
        Assert.Empty(game.Run("enter SecondFloorTrigger"));
    }

    [Fact]
    public void LeftClickPlaysTheClickSound()
    {
        Assert.Equal(new[] { "ClickSound plays MouseClick" }, InHouse().Run("click"));
    }

    [Fact]
    public void DonateOpensTheDonationAddressThroughTheShell()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        var opened = Path.Combine(folder, "opened");
        // A script put first on PATH takes the place of the desktop opener and writes its first
        // argument to a file.
        File.WriteAllText(Path.Combine(folder, "xdg-open"), $"#!/bin/sh\necho \"$1\" > {opened}\n");
        // File.SetUnixFileMode is not supported on Windows, so this test needs a Unix host.
        File.SetUnixFileMode(Path.Combine(folder, "xdg-open"), UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        var path = Environment.GetEnvironmentVariable("PATH");
        Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
        try
        {
            new Game().Run("button donate");
            // The opener runs as a separate process, so the test polls for the file up to 100
            // times at 100 ms, 10 s in all.
            for (int i = 0; i < 100 && !File.Exists(opened); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal("www.donate.example/gamemaker\n", File.ReadAllText(opened));
        }
        finally
        {
            // PATH is restored even when the assertion fails, so later tests see the original.
            Environment.SetEnvironmentVariable("PATH", path);
        }
    }
}
