// Stand-in for the Fyber (SponsorPay) ads plugin: no ad network is reached here. Every request
// finds an interstitial or a rewarded video, a shown interstitial is closed and a started video is
// watched to the end. The plugin's answers are raised on the next frame, from the plugin's own
// object, as the native side's messages reach the real plugin.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SponsorPay
{
	public class SponsorPayPluginMonoBehaviour : MonoBehaviour
	{
		static SponsorPayPluginMonoBehaviour holder;
		SponsorPayPlugin plugin;

		/// <summary>The plugin; its object is made on first use and kept across scene loads. After
		/// Host.Reset a new one is made, with no subscribers.</summary>
		public static SponsorPayPlugin PluginInstance
		{
			get
			{
				if (holder == null)
				{
					GameObject go = new GameObject("SponsorPayPlugin");
					DontDestroyOnLoad(go);
					holder = go.AddComponent<SponsorPayPluginMonoBehaviour>();
					holder.plugin = new SponsorPayPlugin();
				}
				return holder.plugin;
			}
		}

		void Update() { plugin.RaisePending(); }
	}

	public class SponsorPayPlugin
	{
		readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();

		public event Action<bool> OnInterstitialRequestResponseReceived;
		public event Action<string> OnInterstitialStatusCloseReceived;
		public event Action<bool> OnBrandEngageRequestResponseReceived;
		public event Action<string> OnBrandEngageResultReceived;
		// Errors never happen here: these are never raised.
		public event Action<string> OnNativeExceptionReceived { add { } remove { } }
		public event Action<string> OnInterstitialRequestErrorReceived { add { } remove { } }
		public event Action<string> OnInterstitialStatusErrorReceived { add { } remove { } }
		public event Action<string> OnBrandEngageRequestErrorReceived { add { } remove { } }

		void Later(Action raise) { pending.Add(new KeyValuePair<int, Action>(Time.frameCount, raise)); }
		internal void RaisePending()
		{
			KeyValuePair<int, Action>[] due = pending.Where(p => p.Key < Time.frameCount).ToArray();
			pending.RemoveAll(p => p.Key < Time.frameCount);
			foreach (KeyValuePair<int, Action> p in due) p.Value();
		}

		public void Start(string appId, string userId, string securityToken) { }

		public void RequestInterstitialAds()
		{
			Later(() => { if (OnInterstitialRequestResponseReceived != null) OnInterstitialRequestResponseReceived(true); });
		}

		public void ShowInterstitialAd()
		{
			Later(() => { if (OnInterstitialStatusCloseReceived != null) OnInterstitialStatusCloseReceived("ReasonUserClosedAd"); });
		}

		public void RequestBrandEngageOffers(string currencyName, bool queryVirtualCurrency)
		{
			Later(() => { if (OnBrandEngageRequestResponseReceived != null) OnBrandEngageRequestResponseReceived(true); });
		}

		public void StartBrandEngage()
		{
			Later(() => { if (OnBrandEngageResultReceived != null) OnBrandEngageResultReceived("CLOSE_FINISHED"); });
		}
	}
}
