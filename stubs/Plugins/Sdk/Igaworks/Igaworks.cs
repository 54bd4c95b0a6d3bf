// Stand-in for the Igaworks SDK (AdBrix analytics, LiveOps popups and push): Android classes in
// IgaworksUnityAOS, iOS classes global. Nothing is sent anywhere: every call logs what it was asked.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IgaworksUnityAOS
{
	/// <summary>
	/// Nothing in this stub raises OnReceiveDeeplinkData, so handlers subscribed to it never run.
	/// The Igaworks Android plugin raises it when deep link data reaches the app.
	/// </summary>
	public static class IgaworksUnityPluginAOS
	{
		public static event Action<string> OnReceiveDeeplinkData;

		static void Log(string call) => Debug.Log("Igaworks: " + call);

		public static void InitPlugin() => Log("InitPlugin");

		public static class Common
		{
			public static void startApplication() => Log("Common.startApplication");
			public static void startSession() => Log("Common.startSession");
			public static void endSession() => Log("Common.endSession");
			public static void setUserId(string userId) => Log("Common.setUserId(" + userId + ")");
		}

		public static class LiveOps
		{
			public static void initialize() => Log("LiveOps.initialize");
			public static void resume() => Log("LiveOps.resume");
			public static void requestPopupResource() => Log("LiveOps.requestPopupResource");
			public static void setNotificationIconStyle(string smallIcon, string largeIcon, string color) => Log("LiveOps.setNotificationIconStyle(" + smallIcon + ", " + largeIcon + ", " + color + ")");
			public static void enableService(bool enable) => Log("LiveOps.enableService(" + enable + ")");
			public static void showPopUp(string spaceKey) => Log("LiveOps.showPopUp(" + spaceKey + ")");
			public static void destroyAllPopups() => Log("LiveOps.destroyAllPopups");
		}

		public static class Adbrix
		{
			public static class Currency
			{
				public const string KR_KRW = "KRW";
			}

			public class PurchaseItemModel
			{
				public string orderId, productId, productName, currency, category;
				public double price;
				public int quantity;

				public PurchaseItemModel(string orderId, string productId, string productName, double price, int quantity, string currency, string category)
				{
					this.orderId = orderId; this.productId = productId; this.productName = productName;
					this.price = price; this.quantity = quantity; this.currency = currency; this.category = category;
				}
			}

			public static void retention(string name) => Log("Adbrix.retention(" + name + ")");
			public static void firstTimeExperience(string name) => Log("Adbrix.firstTimeExperience(" + name + ")");

			public static void purchase(List<PurchaseItemModel> items)
			{
				foreach (PurchaseItemModel i in items)
					Log("Adbrix.purchase(" + i.orderId + ", " + i.productId + ", " + i.productName + ", " + i.price + ", " + i.quantity + ", " + i.currency + ", " + i.category + ")");
			}
		}
	}
}

public enum IgaworksCoreLogType { IgaworksCoreLogTypeInfo }

public class IgaworksCorePluginIOS : MonoBehaviour
{
	public static void IgaworksCoreWithAppKey(string appKey, string hashKey) => Debug.Log("Igaworks: IgaworksCoreWithAppKey");
	public static void SetLogLevel(int level) => Debug.Log("Igaworks: SetLogLevel(" + level + ")");
	public static void SetUserId(string userId) => Debug.Log("Igaworks: SetUserId(" + userId + ")");
}

public class AdBrixPluginIOS : MonoBehaviour { }

public class LiveOpsPluginIOS : MonoBehaviour
{
	public static void LiveOpsPopupGetPopups() => Debug.Log("Igaworks: LiveOpsPopupGetPopups");
	public static void LiveOpsInitPush() => Debug.Log("Igaworks: LiveOpsInitPush");
}
