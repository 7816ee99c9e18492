using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
	[Theory]
	[InlineData(1, "Level1")]
	[InlineData(4, "Level4")]
	public void LoadingOpensTheSelectedTrack(int track, string level)
	{
		var host = new Host();
		PlayerPrefs.SetInt("SelectedTrack", track);
		host.Load("loading");
		Assert.Equal(level, Application.loadedLevelName);
	}
}
