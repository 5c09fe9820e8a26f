/*
 * Each test clears the static engine state (objects, waiting coroutines, held keys, prefs,
 * platform, tutorial steps and the controller's static shouldAttack) and builds a fresh Scene. It
 * then feeds newline-separated commands to Scene.Run and checks name=value pairs in the last state
 * line. Because that state is shared statics, parallel test runs are turned off.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the scripts through the console host's scene. The engine's state is static, as in Unity, so
/// each test starts it anew.
/// </summary>
public class SceneTests
{
    readonly Scene scene;

    /// <summary>
    /// The reset must come before new Scene, whose constructor adds objects to GameObject.scene and
    /// sends Start to all of them, so objects left from an earlier test would also get messages.
    /// </summary>
    public SceneTests()
    {
        GameObject.scene.Clear();
        Time.waiting.Clear();
        Input.held.Clear();
        PlayerPrefs.DeleteAll();
        Application.platform = RuntimePlatform.Android;
        Tutorial.FireT = Tutorial.ReloadT = Tutorial.CrouchT = Tutorial.ProneT = MobileController.shouldAttack = false;
        scene = new Scene();
    }

    /// <summary>Runs the commands, one a line, and checks the name=value pairs expected in the last state.</summary>
    void Run(string commands, string expected)
    {
        // Only the last command's state is kept, padded with spaces so that " fireHold=True "
        // matches a whole pair and not part of a longer name or value.
        var state = "";
        foreach (var command in commands.Split('\n'))
            state = $" {scene.Run(command)} ";
        foreach (var pair in expected.Split(' '))
            Assert.Contains($" {pair} ", state);
    }

    [Fact]
    public void TouchButtonsSetAndClearTheirFlags()
    {
        Run("Firing true", "fireHold=True shouldAttack=True thirdPersonActive=False PlayerModel=False");
        Run("Firing false", "fireHold=False PlayerModel=True");
        // With the plate on, the second press is expected to leave fireHold off and the model
        // shown.
        Run("Firing true\nplate true\nFiring true", "fireHold=False PlayerModel=True");
        Run("Zooming", "zoomHold=True");
        Run("Zooming", "zoomHold=False");
        // Each button command is paired with a format for its flags; string.Format of true gives
        // "True", matching the state line's bool output.
        foreach (var (button, flags) in new[] { ("Reloading", "reloadPress={0}"), ("Jump", "jumpHold={0} jumpPress={0}"),
            ("Crouch", "crouchHold={0}"), ("Prone", "proneHold={0}"), ("Sprint", "sprintHold={0}"), ("ThrowGrenade", "grenadeHold={0}") })
        {
            Run(button + " true", string.Format(flags, true));
            Run(button + " false", string.Format(flags, false));
        }
    }

    [Fact]
    public void PlayerStateCtrlFollowsThePlate()
    {
        Run("PlayerStateCtrl", "thirdPersonActive=False");
        Run("plate true\nPlayerStateCtrl", "thirdPersonActive=True");
    }

    [Fact]
    public void TutorialStageOneStepsFollowTheTimers()
    {
        // At tutorial stage 1, FireT is expected to stay false after 1 s and be set by 2 s.
        Run("prefs Tutorial 1\nFiring true\nwait 1", "FireT=False");
        Run("wait 1", "FireT=True fireHold=True");
        Run("frame", "fireHold=False shouldAttack=False thirdPersonActive=True PlayerModel=True");
        // Reloading is expected to lead, 2 s on, to CrouchT and to the stored Tutorial value 2.
        Run("Reloading true\nwait 2", "CrouchT=True Tutorial=2");
        // Clearing FireT by hand checks that firing at stage 2 does not set it again.
        Tutorial.FireT = false;
        Run("Firing true\nwait 2", "FireT=False");
    }

    [Fact]
    public void DesktopKeysDriveTheCameraOnlyInTheEditor()
    {
        // On Android, the default, a frame leaves touch-set flags as they are.
        Run("Firing true\nSprint true\nframe", "thirdPersonActive=False sprintHold=True");
        Run("editor\nhold mouse0\nframe", "thirdPersonActive=False PlayerModel=False");
        Run("release mouse0\nframe", "thirdPersonActive=True PlayerModel=True");
        Run("hold q\nframe", "thirdPersonActive=False");
        // Holding w is expected to clear fireHold even after a Firing press.
        Run("release q\nFiring true\nhold w\nframe", "thirdPersonActive=True fireHold=False");
        Run("hold k\nframe", "sprintHold=True");
        Run("frame", "sprintHold=True");
        Run("release k\nframe", "sprintHold=False");
        Run("Sprint true\nframe", "sprintHold=True");
    }

    [Fact]
    public void AlarmsSoundOnceAndTheFamilyAnswersHelpUs()
    {
        // Each alarm tag is entered twice. The creation-order result, MineSound=1 LaserSound=1,
        // means each alarm plays once, while HelpUs itself stays at 0 and Mother and Sister play
        // once each.
        foreach (var tag in new[] { "MineSound", "MineSound", "LaserSound", "LaserSound", "HelpUs", "Player" })
            scene.Run("enter " + tag);
        var sources = GameObject.scene.Select(go => go.GetComponent<AudioSource>()).Where(source => source != null);
        Assert.Equal("MineSound=1 LaserSound=1 HelpUs=0 Mother=1 Sister=1",
            string.Join(" ", sources.Select(source => $"{source.gameObject.name}={source.plays}")));
    }
}
