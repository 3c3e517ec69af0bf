/*
 * Gives the app channel from the app manager. It quits through an IQuit component on TJDK.GO if
 * one exists, and otherwise through the native tools' QuitGame.
 */
using VELMENEX.DevKit;

public static class TJApp
{
	public interface IQuit
	{	
		void Quit();
	}

	public static string channel
	{
		get
		{
			return KBI<APP.Manager>.instance.channel;
		}
	}

	public static void Quit()
	{
		var api = TJDK.GO.GetComponent<IQuit>();
		if(api!=null)
		{
			api.Quit();
		}
		else
		{
			BelviNia.TJAndroid.Tools.TJTools.Instance.QuitGame();
		}
	}
}
