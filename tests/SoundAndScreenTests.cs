/*
 * Checks that music, click sounds and ads follow the saved sliders and persist or end across scene
 * changes, and that a race runs its fps counter and flag animation; Count tallies live objects by
 * name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundAndScreenTests
{
	static int Count(string name) { return Engine.Live().Count(g => g.name == name); }

	[Fact]
	public void MenuMusicFollowsTheSliderStaysOneAndStopsAtLoading()
	{
		var host = new Host();
		host.Frames(1);
		var music = Host.Find("MenuMusic(Clone)");
		Assert.Equal(0.8f, music.audio.volume);
		// On the music row at y 50, x 632 gives 0.5 and x 596 gives 0.25; the sfx row is at y 122.
		host.Touch(new Vector2(632, 50));
		Assert.Equal(0.5f, music.audio.volume, 2);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("musicV"), 2);
		host.Tap("START");
		host.Tap("backButton");
		// Going to the lobby and back keeps a single menu music object; loading destroys it.
		Assert.Equal(1, Count("MenuMusic(Clone)"));
		host.Load("loading");
		Assert.True(music == null);
	}

	[Fact]
	public void LobbyMusicKeepsTheSavedVolumeUntilLevel3()
	{
		var host = new Host();
		host.Touch(new Vector2(632, 50));
		host.Tap("START");
		var music = Host.Find("LobbyMusic");
		Assert.Equal(0.5f, music.audio.volume, 2);
		host.Tap("backButton");
		host.Touch(new Vector2(596, 50));
		Assert.Equal(0.25f, music.audio.volume, 2);
		host.Load("Level3");
		Assert.True(music == null);
	}

	[Fact]
	public void RaceVolumesComeFromTheSavedSlidersAndThePauseMenu()
	{
		var host = new Host();
		host.Touch(new Vector2(632, 50));
		host.Touch(new Vector2(596, 122));
		host.Load("Level1");
		host.Frames(60);
		Assert.Equal(0.5f, Host.Find("Music").audio.volume, 2);
		Assert.Equal(0.25f, Host.Find("SFX").audio.volume, 2);
		host.Run("key P");
		host.Frames(1);
		// In the pause menu this touch sets the music slider to 0.25 and saves it.
		host.Touch(new Vector2(696, 253.6f));
		Assert.Equal(0.25f, Host.Find("Music").audio.volume, 2);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("musicV"), 2);
	}

	[Fact]
	public void ClickSoundGoesAwayAfterTwoSeconds()
	{
		var host = new Host();
		host.Touch(new Vector2(632, 122));
		var click = Host.Find("buttonSound(Clone)");
		// The click sound is still there after 95 frames (1.9 s) and gone by 105 (2.1 s).
		host.Frames(95);
		Assert.False(click == null);
		host.Frames(10);
		Assert.True(click == null);
	}

	[Fact]
	public void OneBannerAdIsKeptAcrossScenesUntilLoading()
	{
		var host = new Host();
		Assert.Equal(1, Count("BannerAd(Clone)"));
		Assert.Equal(1, Count("InterstitialAd(Clone)"));
		host.Tap("START");
		host.Tap("backButton");
		Assert.Equal(1, Count("BannerAd(Clone)"));
		Assert.Equal(1, Count("InterstitialAd(Clone)"));
		host.Load("loading");
		Assert.Equal(0, Count("BannerAd(Clone)"));
	}

	[Fact]
	public void FpsCounterAndFlagAnimationRunInARace()
	{
		var host = Play.Scene("Level1");
		host.Frames(200);
		// At 50 frames per second the counter shows 50.00.
		Assert.Equal("50.00", Play.Text("fps"));
		var offset = Play.Get<Renderer>("Flag").material.offsets["_MainTex"];
		// The flag steps through 24 tiles at 10 a second: its offset is floor(time × 10) mod 24
		// divided by 24, with a tile width of 1/24.
		Assert.Equal((int)(Time.time * 10) % 24 / 24f, offset.x, 4);
		Assert.Equal(0, offset.y);
		Assert.Equal(1 / 24f, Play.Get<Renderer>("Flag").material.scales["_MainTex"].x, 4);
	}
}
