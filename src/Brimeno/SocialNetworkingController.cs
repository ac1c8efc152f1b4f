/*
 * Start records the component as the instance and keeps its object across scene loads. It then
 * adds a Facebook manager initialised with nameApp and imageAppURL, and sets isInit. A post goes
 * to the manager stored for the chosen network; a network with no manager only logs.
 */
using System.Collections.Generic;
using UnityEngine;
using Brimeno.Social;

namespace Brimeno
{
	/// <summary>
	/// Persistent host of the social network managers; posts go to the manager of the chosen network.
	/// </summary>
	public class SocialNetworkingController : MonoBehaviour
	{
		public enum SOCIAL_NETWORK
		{
			FACEBOOK,
			TWITTER,
			GOOGLE_PLUS
		}

		/// <summary>
		/// Stays null until Start runs, so getInstance returns null before then.
		/// </summary>
		static SocialNetworkingController instance = null;

		public static SocialNetworkingController getInstance()
		{
			return instance;
		}

		public bool isInit;
		public string nameApp = "";
		public string imageAppURL = "";

		private Dictionary<SOCIAL_NETWORK, ISocialManager> managers = new Dictionary<SOCIAL_NETWORK, ISocialManager>();

		void Start()
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			// Only FACEBOOK gets a manager, so posts to TWITTER or GOOGLE_PLUS end in the log
			// branch.
			ISocialManager facebook = gameObject.AddComponent<FacebookPluginManager>();
			facebook.Init(nameApp, imageAppURL);
			managers[SOCIAL_NETWORK.FACEBOOK] = facebook;
			isInit = true;
		}

		public void PostMessage(string caption, string message, SOCIAL_NETWORK network)
		{
			ISocialManager manager;
			if (managers.TryGetValue(network, out manager))
				manager.PostMessage(caption, message);
			else
				Debug.Log("No social manager for " + network);
		}

		public void PostMessage(string caption, string message, Texture2D texture, SOCIAL_NETWORK network)
		{
			ISocialManager manager;
			if (managers.TryGetValue(network, out manager))
				manager.PostMessage(caption, message, texture);
			else
				Debug.Log("No social manager for " + network);
		}
	}
}
