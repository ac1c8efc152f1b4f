// Stand-in for the Fortumo (mp) payment SDK: each payment made is broadcast once as a message id;
// its response is not billed unless a test sets MpUtils.AnswerPaidCredit. The enums it uses are in
// src/mp/MpEnums.cs.
using System;
using System.Collections.Generic;

namespace mp
{
	public class PaymentRequest
	{
		public string serviceId;
		public string appSecret;
		public string productName;
		public string priceCurrency;
		public string priceAmount;
		public string displayString;
		public ProductType productType;
	}

	public class PaymentResponse
	{
		public MessageStatus billingStatus { get; internal set; }
		public int creditAmountAsInt { get; internal set; }
	}

	public static class MpUtils
	{
		/// <summary>Test hook: when above 0, payments are billed and credit this amount.</summary>
		public static int AnswerPaidCredit;

		static long lastMessageId;
		static readonly Queue<long> broadcasts = new Queue<long>();
		static readonly Dictionary<long, PaymentResponse> responses = new Dictionary<long, PaymentResponse>();

		public static void MakePayment(PaymentRequest request)
		{
			long id = ++lastMessageId;
			responses[id] = AnswerPaidCredit > 0
				? new PaymentResponse { billingStatus = MessageStatus.Billed, creditAmountAsInt = AnswerPaidCredit }
				: new PaymentResponse { billingStatus = MessageStatus.Failed };
			broadcasts.Enqueue(id);
		}

		public static long PullBroadcastMessageId()
		{
			return broadcasts.Count > 0 ? broadcasts.Dequeue() : 0;
		}

		public static void QueryPaymentResponse(long messageId, Action<PaymentResponse> callback)
		{
			PaymentResponse response;
			responses.TryGetValue(messageId, out response);
			callback(response);
		}
	}
}
