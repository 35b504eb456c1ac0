namespace Common
{
	public class App
	{
		private static App instance;

		// The running play area, through which other scripts reach it.
		public GamePlay main;

		public static App GetInstance()
		{
			if (instance == null)
				instance = new App();
			return instance;
		}
	}
}
