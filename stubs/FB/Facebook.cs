// Stand-in for the Facebook SDK's loader and component factory: no Facebook service is reached.
using UnityEngine;

namespace FB
{
	public interface IFacebook
	{
	}

	// Stands for the Facebook implementation on iOS.
	public class IOSFacebook : MonoBehaviour, IFacebook
	{
	}

	public enum IfNotExist { AddNew }

	public static class FBComponentFactory
	{
		// Kept apart from the scene, so that it outlives a new scene.
		static GameObject facebookObject;

		// The T on the one Facebook GameObject; AddNew adds it when missing.
		public static T GetComponent<T>(IfNotExist ifNotExist) where T : Component, new()
		{
			if (!facebookObject)
				facebookObject = Host.Prefab("Facebook");
			T component = facebookObject.GetComponent<T>();
			if (component == null && ifNotExist == IfNotExist.AddNew)
				component = facebookObject.AddComponent<T>();
			return component;
		}
	}

	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		// The Facebook implementation in use.
		public static IFacebook current;

		protected abstract IFacebook fb { get; }

		void Start()
		{
			current = fb;
		}
	}
}
