/*
 * Tests single scripts, each on its own new GameObject. The constructor resets GlobalVar and the
 * scene, which xUnit does before every test by making a new instance. Run runs one 0.2 s frame,
 * which calls both Start and Update, and returns its argument so a test can read the result in one
 * expression.
 */
using System.IO;
using FB;
using UnityEngine;
using Xunit;

public class ScriptTests
{
	public ScriptTests()
	{
		PlayAreaTests.ResetGlobalVar();
		Host.NewScene();
	}

	static T Run<T>(T script)
	{
		Host.Frame(0.2f);
		return script;
	}

	[Fact]
	public void InputGameRecordsTheLanesOfEachRow()
	{
		// Set before the first frame, so the first recorded row is 8.
		GlobalVar.holder = 8;
		Run(new GameObject("Recorder").AddComponent<InputGame>());
		// Each mask is held for two 0.2 s frames and is expected to be unchanged after the first
		// of them.
		foreach (byte lanes in new byte[] { 5, 2, 15, 1 })
		{
			GlobalVar.holder = lanes;
			Host.Frame(0.2f);
			Assert.Equal(lanes, GlobalVar.holder);
			Host.Frame(0.2f);
		}
		GlobalVar.holder = 2;
		Host.Frame(0.2f);
		Host.Frame(0.2f);
		Assert.Equal(new byte[] { 8, 5, 2, 15, 1, 2 }, GlobalVar.songByte);
		Assert.Equal("8,5,2,15,1,2", GlobalVar.songString);
	}

	[Fact]
	public void AskRateAsksOnTheFifthPlayUntilAnswered()
	{
		// Captures the console, where Debug.Log writes, to see whether a thank-you message was
		// logged. The console is restored before the later asserts.
		TextWriter output = System.Console.Out;
		StringWriter console = new StringWriter();
		System.Console.SetOut(console);
		GlobalVar.countPlay = 5;
		Run(new GameObject("AskRate").AddComponent<AskRate>());
		// Press clears AndroidRateUsPopUp.current, so a later null shows that no new popup was
		// created.
		AndroidRateUsPopUp.current.Press(AndroidDialogResult.REMIND);
		Assert.Equal(0, GlobalVar.hasRate);
		Run(new GameObject("AskRate").AddComponent<AskRate>());
		AndroidRateUsPopUp.current.Press(AndroidDialogResult.DECLINED);
		Assert.Equal(1, GlobalVar.hasRate);
		Assert.DoesNotContain("Thank you", console.ToString());

		GlobalVar.hasRate = 0;
		Run(new GameObject("AskRate").AddComponent<AskRate>());
		AndroidRateUsPopUp.current.Press(AndroidDialogResult.RATED);
		Assert.Equal(1, GlobalVar.hasRate);
		Assert.Contains("Thank you for your rate.", console.ToString());
		System.Console.SetOut(output);

		// With hasRate 1 no popup is expected; with hasRate 0 and 6 plays none is expected either.
		Run(new GameObject("AskRate").AddComponent<AskRate>());
		Assert.Null(AndroidRateUsPopUp.current);
		GlobalVar.hasRate = 0;
		GlobalVar.countPlay = 6;
		Run(new GameObject("AskRate").AddComponent<AskRate>());
		Assert.Null(AndroidRateUsPopUp.current);
	}

	[Fact]
	public void AutoAdjustGUITextScalesTheFontSize()
	{
		Common.UISetting.scaleValue = 0.5f;
		GameObject text = new GameObject("Text");
		text.AddComponent<GUIText>().fontSize = 20;
		text.AddComponent<AutoAdjustGUIText>();
		// With scaleValue 0.5 and a 480-wide screen, a font size of 20 is expected to become 22
		// after one frame.
		Assert.Equal(22, Run(text.GetComponent<GUIText>()).fontSize);
	}

	[Fact]
	public void AlphaSpriteFadesAndTurnsOn()
	{
		GameObject sprite = new GameObject("Sprite");
		sprite.AddComponent<SpriteRenderer>().color = new Color(1, 0.5f, 0, 1);
		AlphaSprite alpha = Run(sprite.AddComponent<AlphaSprite>());
		Color faded = sprite.GetComponent<SpriteRenderer>().color;
		// One 0.2 s frame is expected to take the alpha from 1 to 0.4 and keep r, g and b. The
		// alpha is rounded to 4 places so that float error does not fail the test.
		Assert.Equal(new[] { 1, 0.5f, 0, 0.4f }, new[] { faded.r, faded.g, faded.b, (float)System.Math.Round(faded.a, 4) });
		alpha.turnOn();
		Assert.Equal(new Color(1, 0.5f, 0, 1), sprite.GetComponent<SpriteRenderer>().color);
	}

	[Fact]
	public void IOSFacebookLoaderMakesIOSFacebookTheImplementationOnce()
	{
		Run(new GameObject("Loader").AddComponent<Facebook.IOSFacebookLoader>());
		IFacebook first = CompiledFacebookLoader.current;
		Assert.IsType<IOSFacebook>(first);
		// A second loader is expected to leave the same instance as the current implementation.
		Run(new GameObject("Loader").AddComponent<Facebook.IOSFacebookLoader>());
		Assert.Same(first, CompiledFacebookLoader.current);
	}
}
