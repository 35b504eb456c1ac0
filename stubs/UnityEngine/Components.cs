// Stand-in for the Unity engine's built-in components (UnityEngine): they keep their state; nothing
// is drawn, played or animated.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Animator : Behaviour
	{
		// The triggers set, in order.
		public List<string> triggers = new List<string>();

		public void SetTrigger(string name)
		{
			triggers.Add(name);
		}
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
		public bool enabled = true;
	}

	public class GUIText : Behaviour
	{
		public Color color = Color.white;
		public int fontSize;
		public string text = "";
	}
}
