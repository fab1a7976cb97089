// The start: the host's part, which the engine plays for the game. It registers the scenes it
// builds with the engine stand-in, builds the loading screen, runs frames until the game's own
// code loads the main menu, and prints what happened.
using UnityEngine;

static class Program
{
	static void Main()
	{
		EngineHost.RegisterScene("Loading", () => new GameObject("Loading").AddComponent<LoadingToMainMenu>());
		EngineHost.RegisterScene("MainMenu", BuildMainMenu);

		Application.LoadLevel("Loading");
		EngineHost.Frame();
		while (Application.loadedLevelName != "MainMenu" && Time.frameCount < 600)
			EngineHost.Frame();

		System.Console.WriteLine("Levels loaded: " + string.Join(", ", EngineHost.loadedLevels));
		System.Console.WriteLine("The game loaded \"" + Application.loadedLevelName + "\" at frame " + Time.frameCount
			+ string.Format(System.Globalization.CultureInfo.InvariantCulture, " ({0:F2} s of game time).", Time.time));
		System.Console.WriteLine("Main menu shown: " + (MainMenuDirector.mInstance != null && MainMenuDirector.mInstance.MainMenuPanel.activeSelf));
		System.Console.WriteLine("Log lines: " + EngineHost.log.Count);
		foreach (string line in EngineHost.log)
			System.Console.WriteLine("  " + line);
	}

	// The main menu's objects that the scripts use: the director with its two panels.
	static void BuildMainMenu()
	{
		GameObject mainMenuPanel = new GameObject("MainMenuPanel");
		GameObject ratingPopPanel = new GameObject("RatingPopPanel");
		ratingPopPanel.SetActive(false);
		MainMenuDirector director = new GameObject("MainMenuDirector").AddComponent<MainMenuDirector>();
		director.MainMenuPanel = mainMenuPanel;
		director.RatingPopPanel = ratingPopPanel;
	}
}
