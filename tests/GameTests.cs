/*
 * Drives the example host under xUnit and checks what it prints and the state the scripts keep.
 * The constructor captures console output and resets saved settings, platform and scene. Run
 * replays host commands and returns only the text they added. Tests run one at a time because the
 * engine, the input, the prefs file and the scripts' statics are shared across the whole process.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from fresh saved settings and a fresh selectyourteam scene of the example host, and plays
/// through the host's commands, reading what the engine prints and the scripts' own state.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Collects all console output for this instance; Run reads only the part appended after it
	/// starts.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	/// <summary>
	/// Output is redirected before Host.Start so that lines printed while the scene is built are
	/// captured too, which the advert test relies on.
	/// </summary>
	public GameTests()
	{
		Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		Application.platform = RuntimePlatform.LinuxPlayer;
		Host.Start();
	}

	string Run(params string[] lines)
	{
		// Failing on "cannot run" turns any command that threw into a test failure, since the host
		// itself only prints the exception.
		int from = log.ToString().Length;
		foreach (var line in lines)
			Host.Run(line);
		string output = log.ToString().Substring(from);
		Assert.DoesNotContain("cannot run", output);
		return output;
	}

	/// <summary>
	/// A missing or inactive object makes GameObject.Find return null, and the call on it then
	/// throws.
	/// </summary>
	static T Get<T>(string name) where T : Component => (T)GameObject.Find(name).GetComponent(typeof(T));

	static string Flag(string side) => Get<GUITexture>("selectionmenu/" + side).texture.name;

	/// <summary>
	/// The send's own frame ends by loading level 1; the extra frame runs the race scripts' Start.
	/// </summary>
	void Race() => Run("send play OnMouseUp", "frame");

	static bool[] FixedCams() => Get<CarCameras>("car").FixedCameras.Select(c => c.enabled).ToArray();

	[Fact]
	public void TeamFlagsStepUpAndDownSwapAfterTheOutAnimationAndAreRestored()
	{
		Run("pref playerteam 5", "pref oppentsteam 2", "frame");
		Assert.Equal(("flag5", "flag2"), (Flag("player"), Flag("opponent")));
		// The number changes at once but the texture waits for the out animation: a 0.5 s clip at
		// 0.1 s a frame is five frames, so after the send's frame and four more flag5 still shows.
		Run("send p_up OnMouseUp", "frame 4");
		Assert.Equal((6, "flag5"), (TeamFlagSelector.p_flage_no, Flag("player")));
		Run("frame");
		Assert.Equal("flag6", Flag("player"));
		foreach (var button in new[] { "p_down", "p_down", "op_up", "op_down", "op_down" })
			Run("frame 5", "send " + button + " OnMouseUp", "frame 10");
		Assert.Equal(("flag4", "flag1"), (Flag("player"), Flag("opponent")));

		// Clearing the statics before rebuilding shows that the flags come back from the saved
		// settings.
		TeamFlagSelector.p_flage_no = TeamFlagSelector.op_flage_no = 0;
		Host.Start();
		Run("frame");
		Assert.Equal(("flag4", "flag1"), (Flag("player"), Flag("opponent")));
	}

	/// <summary>
	/// Each row is button, saved player team, saved opponent team and expected number: a step onto
	/// the other side's team skips it, and 9 and 0 wrap, so p_up from 9 against 0 gives 1.
	/// </summary>
	[Theory]
	[InlineData("p_up", 1, 2, 3)]
	[InlineData("p_up", 9, 3, 0)]
	[InlineData("p_up", 9, 0, 1)]
	[InlineData("p_up", 8, 9, 0)]
	[InlineData("p_down", 3, 2, 1)]
	[InlineData("p_down", 0, 5, 9)]
	[InlineData("p_down", 0, 9, 8)]
	[InlineData("p_down", 1, 0, 9)]
	[InlineData("op_up", 2, 1, 3)]
	[InlineData("op_up", 3, 9, 0)]
	[InlineData("op_up", 0, 9, 1)]
	[InlineData("op_up", 9, 8, 0)]
	[InlineData("op_down", 2, 3, 1)]
	[InlineData("op_down", 5, 0, 9)]
	[InlineData("op_down", 9, 0, 8)]
	[InlineData("op_down", 0, 1, 9)]
	public void FlagsSkipTheOtherSideAndWrapAtBothEnds(string button, int player, int opponent, int expected)
	{
		// No frame follows the send: the number and the saved setting change within the send's own
		// frame.
		Run("pref playerteam " + player, "pref oppentsteam " + opponent, "frame", "send " + button + " OnMouseUp");
		Assert.Equal(expected, button.StartsWith("p_") ? TeamFlagSelector.p_flage_no : TeamFlagSelector.op_flage_no);
		Assert.Equal(expected, PlayerPrefs.GetInt(button.StartsWith("p_") ? "playerteam" : "oppentsteam"));
	}

	[Fact]
	public void AFlagClickIsIgnoredWhileItsAnimationRuns()
	{
		// Two frames leave the first click's five-frame animation running, so the second click is
		// dropped and p_up from 0 gives only 1.
		Run("send p_up OnMouseUp", "frame 2", "send p_up OnMouseUp");
		Assert.Equal(1, TeamFlagSelector.p_flage_no);
	}

	[Fact]
	public void MenuButtonsActByMouseAndByTouch()
	{
		Assert.Contains("open URL https://play.google.com/store/apps/details?id=com.example.football.adsfree", Run("send adsfree OnMouseUp"));
		Run("send settings_back OnMouseUp");
		// Find skips inactive objects, so null here means settings_back switched the window off.
		Assert.Null(GameObject.Find("settings"));
		Assert.Contains("level selectyourteam loaded", Run("send back OnMouseUp"));

		// 650, 70 lies inside play's rectangle: began shows the pressed texture and ended there
		// acts, loading the race within the same frame.
		Run("touch began 650 70");
		Assert.Equal("play_pressed", Get<GUITexture>("play").texture.name);
		var output = Run("touch ended 650 70");
		Assert.Contains("loading: active True", output);
		Assert.Contains("level 1 loaded", output);
		Assert.NotNull(GameObject.Find("car"));
	}

	[Fact]
	public void ATouchEndingOffAButtonRestoresItsTextureWithoutActing()
	{
		// Ending at 10, 10, outside every button, restores the normal texture and loads nothing.
		Run("touch began 650 70");
		var output = Run("touch ended 10 10", "frame");
		Assert.Equal("play", Get<GUITexture>("play").texture.name);
		Assert.DoesNotContain("level 1 loaded", output);
	}

	[Fact]
	public void MouseInputIsIgnoredOnAPhone()
	{
		// The texture stays null, the value it has before any script sets it, so neither mouse
		// message changed anything.
		var output = Run("platform android", "send play OnMouseEnter", "send play OnMouseUp", "frame");
		Assert.Null(Get<GUITexture>("play").texture);
		Assert.DoesNotContain("level 1 loaded", output);
	}

	[Fact]
	public void EscapeClosesTheSettingsWindowOnAndroidOnly()
	{
		mainmenu.is_child_window_show = true;
		// On the desktop Escape leaves the window open; only on Android does it close it and clear
		// the flag.
		Run("key escape");
		Assert.NotNull(GameObject.Find("settings"));
		Run("platform android", "key escape");
		Assert.Null(GameObject.Find("settings"));
		Assert.False(mainmenu.is_child_window_show);
	}

	[Fact]
	public void MusicPlaysAtStartOnlyWhenTheSettingIsOn()
	{
		// Fresh settings read Music as 0; the scene is rebuilt after setting it to 1 so the
		// music's Start sees the new value.
		Assert.DoesNotContain("music: plays", Run("frame"));
		PlayerPrefs.SetInt("Music", 1);
		Host.Start();
		Assert.Contains("music: plays", Run("frame"));
	}

	[Fact]
	public void MusicOffStopsOnlyWhenTheSettingIsZero()
	{
		Run("frame");
		// A saved 1 leaves the music playing; only a saved 0 stops it.
		Assert.DoesNotContain("music: stops", Run("pref Music 1", "send music music_off"));
		Assert.Contains("music: stops", Run("pref Music 0", "send music music_off"));
	}

	[Fact]
	public void ALaterStagesMusicWaitsFiveSecondsAndMore()
	{
		Run("pref Music 1");
		Race();
		// Counting the frame inside Race, nothing plays through 59 race frames (5.9 s of engine
		// time) and the music plays on the 60th.
		Assert.DoesNotContain("music: plays", Run("frame 58"));
		Assert.Contains("music: plays", Run("frame"));
	}

	[Fact]
	public void TheAdvertIsRequestedOnLoadAndShownOnce()
	{
		Assert.Contains("advert requested", log.ToString());
		// Single checks that exactly one advert is shown within the first three frames.
		Assert.Single(Run("frame 3").Split('\n'), l => l.StartsWith("advert shown"));
	}

	[Fact]
	public void NextCyclesTheFixedCamerasOneAtATime()
	{
		Race();
		var cameras = Get<CarCameras>("car");
		// After the race's first frame the mirrors and the free view are off, and startupFixedCam
		// -1 leaves every fixed camera off.
		Assert.False(cameras.MirrorLeft.enabled || cameras.MirrorRight.enabled || cameras.MirrorRear.enabled);
		Assert.False(Get<CamFreeView>("car/driver").enabled);
		Assert.Equal(new[] { false, false, false }, FixedCams());
		// Each Next turns on the next fixed camera alone; one past the last turns them all off
		// again.
		Run("send car Next");
		Assert.Equal(new[] { true, false, false }, FixedCams());
		Run("send car Next");
		Assert.Equal(new[] { false, true, false }, FixedCams());
		Run("send car Next");
		Assert.Equal(new[] { false, false, true }, FixedCams());
		Run("send car Next");
		Assert.Equal(new[] { false, false, false }, FixedCams());
	}

	[Fact]
	public void AStartupCameraPastTheEndGivesTheNormalView()
	{
		// The field is set between the load and the race's first frame, so Start sees 3, past the
		// end of three cameras, and the normal view results.
		Run("send play OnMouseUp", "set car startupFixedCam 3", "frame");
		Assert.Equal(new[] { false, false, false }, FixedCams());
		Run("send car Next");
		Assert.Equal(new[] { true, false, false }, FixedCams());
	}

	[Fact]
	public void NextWithNoFixedCamerasDoesNothing()
	{
		Race();
		Get<CarCameras>("car").FixedCameras = new Camera[0];
		// Passes when neither command throws, since Run fails the test on "cannot run".
		Run("send car Next", "frame");
	}

	[Fact]
	public void ShowFixedCamsAppliesBetweenFrames()
	{
		Race();
		// Switching showFixedCams off hides the chosen camera at the next frame, and switching it
		// on again brings back the same one.
		Run("send car Next", "set car showFixedCams false", "frame");
		Assert.Equal(new[] { false, false, false }, FixedCams());
		Run("set car showFixedCams true", "frame");
		Assert.Equal(new[] { true, false, false }, FixedCams());
	}

	[Fact]
	public void TheWrongWayWarningFlashesFarOffThePath()
	{
		Race();
		// Reaching the first waypoint at 0, 0, 50 moves the index to 1; 300, 0, 0 is far from all
		// four points.
		Run("move car 0 0 50", "frame");
		Assert.Equal(1, Get<WrongPath_Script>("car").currentPathObj);
		Assert.False(WrongPath_Script.wrongPath);
		// Over ten frames the warning is set and its label alternates between the text and an
		// empty string.
		var output = Run("move car 300 0 0", "frame 10");
		Assert.True(WrongPath_Script.wrongPath);
		Assert.Contains("label \"Wrong Path\"", output);
		Assert.Contains("label \"\"", output);
	}

	[Fact]
	public void TheWaypointIndexWrapsAtTheEndOfThePath()
	{
		Race();
		// Visiting the four waypoints in path order advances the index each frame, and the last
		// one wraps it to 0.
		foreach (var point in new[] { "0 0 50", "0 0 100", "50 0 100", "50 0 50" })
			Run("move car " + point, "frame");
		Assert.Equal(0, Get<WrongPath_Script>("car").currentPathObj);
		Assert.False(WrongPath_Script.wrongPath);
	}
}
