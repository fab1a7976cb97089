// Stand-in for the WebMediator plugin (a native web view over the game): nothing is shown; the
// page, margins and visibility are recorded here.
public static class WebMediator
{
	public static bool installed;
	public static string url;
	public static int[] margins = new int[4];
	public static bool shown;

	public static void Install()
	{
		installed = true;
	}

	public static void LoadUrl(string url)
	{
		WebMediator.url = url;
	}

	public static void SetMargin(int left, int top, int right, int bottom)
	{
		margins = new int[] { left, top, right, bottom };
	}

	public static void Show()
	{
		shown = true;
	}

	public static void Hide()
	{
		shown = false;
	}
}
