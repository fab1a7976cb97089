/*
 * Checks that the loading screen loads and builds the main menu only after two seconds, and that
 * no LoadingToMainMenu remains afterwards.
 */
using UnityEngine;
using Xunit;

public class StartupTests : EngineTest
{
	[Fact]
	public void LoadingScreenLoadsMainMenuAfterTwoSecondsAndNotBefore()
	{
		bool mainMenuBuilt = false;
		EngineHost.RegisterScene("MainMenu", () => mainMenuBuilt = true);
		Add<LoadingToMainMenu>("Loading");

		EngineHost.Run(1.9f);
		Assert.Empty(EngineHost.loadedLevels);

		EngineHost.Run(0.2f);
		Assert.Equal(new[] { "MainMenu" }, EngineHost.loadedLevels);
		Assert.True(mainMenuBuilt);
		Assert.Null(Object.FindObjectOfType(typeof(LoadingToMainMenu)));
	}
}
