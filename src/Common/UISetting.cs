namespace Common
{
	public class UISetting
	{
		public static float scaleValue = 1;
		// The screen size that the scenes were laid out for; a float, so Screen.width / defHeight keeps its fraction.
		public static float defHeight = 800f;
	}
}
