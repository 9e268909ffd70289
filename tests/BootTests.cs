using UnityEngine;
using Xunit;

/// <summary>
/// Checks that a scene with only a Default component asks for the download level within the first
/// 0.02 s, and that this level is reported as loaded.
/// </summary>
public class BootTests : Play
{
	[Fact]
	public void DefaultLoadsTheDownloadScene()
	{
		Scene(() => Obj("Boot", typeof(Default)));
		Run(0.02f);
		Assert.Equal(new[] { "Data Doawnload" }, Levels);
		Assert.Equal("Data Doawnload", Application.loadedLevelName);
	}
}
