using DralaTec;
using LanvoTra;
using UnityEngine;

/// <summary>
/// Cash purchases through the game server. The server answers each step; a result of 1 means
/// accepted, any other value refused. Purchase start -> store payment (ONE store, App Store, or
/// Google Play through CSAndroidBillingManager) -> consume start (ONE store) -> recharge with the
/// store receipt. Only the server's recharge answer credits anything.
/// </summary>
public class SGBillingManager : TSingleton<SGBillingManager>
{
	/// <summary>
	/// Starts the purchase of a Billing row. A row without a product id sends nothing. On ONE store
	/// an unconsumed earlier purchase is resumed instead, as in the cash shop.
	/// </summary>
	public void PurchaseStart(long billingTID)
	{
		string productId = CSVDataParser.Instance.GetCSVData("Billing", "BILL_PRODUCT_ID", billingTID);
		if (string.IsNullOrEmpty(productId))
			return;

		if (GlobalConfig.Instance.StoreType == StoreType.ONESTORE && TSingleton<SGOneStoreIapManager>.Instance.CheckNotConsumed())
			return;

		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_CASH_PURCHASE_START_REQ_BIN_VAR2(productId);
	}

	public void OnReceivePurchaseStart(long result, string productId, string developerPayload)
	{
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

		if (result != 1)
		{
			Debug.Log("Purchase start refused: " + productId + " result " + result);
			return;
		}

		if (GlobalConfig.Instance.StoreType == StoreType.ONESTORE)
			TSingleton<SGOneStoreIapManager>.Instance.RequestPayment(productId, developerPayload);
		else if (GlobalConfig.Instance.StoreType == StoreType.APPLE_STORE)
			TSingleton<SGAppleManager>.Instance.BuyProductID(productId);
		else
			CSAndroidBillingManager.Instance.OnReciveIABStart(productId, developerPayload);
	}

	public void RequestConsumeStart(StoreType storeType, string productId, string developerPayload, string txid)
	{
		byte[] sendbuff = new byte[VarParser.PACKETSIZE_1024];
		COutputBuffer OB = new COutputBuffer(sendbuff);

		OB.WriteVariant64((int)storeType);
		OB.WriteASCIIString(productId);
		OB.WriteASCIIString(developerPayload);
		OB.WriteASCIIString(txid);

		CSGameConnector.Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_CASH_CONSUME_START_REQ_BIN, OB.Length(), sendbuff);
	}

	/// <summary>
	/// A purchase paid but not consumed in an earlier session starts its consumption again; the store
	/// transaction id is no longer known.
	/// </summary>
	public void RequestRestartConsumption(StoreType storeType, string productId, string developerPayload)
	{
		RequestConsumeStart(storeType, productId, developerPayload, string.Empty);
	}

	/// <summary>
	/// The consume answer carries the product id; the store then consumes it and hands over the receipt.
	/// </summary>
	public void OnReceiveConsumeStart(long result, string productId, string developerPayload)
	{
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

		if (result != 1)
		{
			Debug.Log("Consume start refused: " + productId + " result " + result);
			return;
		}

		TSingleton<SGOneStoreIapManager>.Instance.RequestSubtractPoints(productId);
	}

	/// <summary>
	/// Tells the server that the payment for this payload was cancelled.
	/// </summary>
	public void RequestDeletedeveloperPayload(string developerPayload)
	{
		byte[] sendbuff = new byte[VarParser.PACKETSIZE_256];
		COutputBuffer OB = new COutputBuffer(sendbuff);

		OB.WriteASCIIString(developerPayload);

		CSGameConnector.Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_CASH_DELETE_PAYLOAD_REQ_BIN, OB.Length(), sendbuff);
	}

	/// <summary>
	/// Sends the store receipt for the server to verify. Input stays as the store path left it until
	/// the recharge answer.
	/// </summary>
	public void RequestRechargeStart(StoreType storeType, string receipt, string transactionId)
	{
		byte[] sendbuff = new byte[VarParser.MAX_PACKETSIZE];
		COutputBuffer OB = new COutputBuffer(sendbuff);

		OB.WriteVariant64((int)storeType);
		OB.WriteASCIIString(receipt);
		OB.WriteASCIIString(transactionId);

		CSGameConnector.Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_CASH_RECHARGE_REQ_BIN, OB.Length(), sendbuff);
	}

	/// <summary>
	/// Only an accepted recharge finishes the App Store transaction; the shop is refreshed either way.
	/// </summary>
	public void OnReceiveRechargeComplete(string productId, string orderId, long result)
	{
		if (result == 1 && GlobalConfig.Instance.StoreType == StoreType.APPLE_STORE)
			TSingleton<SGAppleManager>.Instance.ConfirmPendingPurchase(productId);

		TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_CASH_RECHARGE_ACK_BIN_VAR3(productId, orderId, result);
	}
}
