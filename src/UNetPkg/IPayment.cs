/*
 * Runs the payment round trip through static fields. setPaymentInfo stores a channel and product,
 * and SendRequestPaymentOrderID sends them to get an order ID. setReceiptData stores the order ID
 * and receipt, and SendVerifyPaymentOrderID sends them for confirmation. Both send helpers read
 * the stored fields, so the matching setter must run first, and their replies go to handlers on
 * IPaymentHandler.
 */
using UnityEngine;

#region << 自定义接口 IPayment >>

/// <summary>
/// IPayment.
/// </summary>

namespace UNetPkg
{
	public class IPayment
	{
		/// <summary>
		/// Shared static state read by the Send helpers; it holds the values last set and keeps
		/// them until they are overwritten.
		/// </summary>
		public static byte channel;
		public static int productID;
		public static int orderID;
		public static string receiptData;

		// 请求充值记录单号。在充值支付平台发起交易前通过此接口获得交易的订单号
	    public static void RequestPaymentOrderID(byte channel, int productID, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			// The parameters hide the static fields of the same name, so this method sends its
			// arguments, not the stored values.
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();

			// 写入协议ID
			int MSG_ID = 15000;
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteByte(channel);
			buffer.WriteInt(productID);

			message = buffer.GetBuffer();
			buffer.Dispose();

			NetMessage netMessage = new NetMessage(message, _RequestPaymentOrderID_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _RequestPaymentOrderID_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 15000) return;
			_callback(result);
		}

		// 确认充值记录单号。支付平台后台收到支付信号后，通过此接口确认充值结果
		public static void VerifyPaymentOrderID(int orderID, string receiptData, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
		    Debug.Log("VerifyPaymentOrderID.........");
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 15001;
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteInt(orderID);
			// The receipt string follows the order id and is written length-prefixed.
			buffer.WriteUTF8WithLength(receiptData);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _VerifyPaymentOrderID_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _VerifyPaymentOrderID_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 15001) return;
			_callback(result);
		}
		public static void setPaymentInfo(byte _channel, int _productID)
	    {
		   channel   = _channel;
	       productID = _productID;
		}
		public static void setReceiptData(int _orderID,string _receiptData)
		{
			orderID = _orderID;
			receiptData = _receiptData;
		}
		
		public static void SendRequestPaymentOrderID()
		{
			Debug.Log("SendRequestPaymentOrderID----:channel="+channel+ ",productID="+productID);
			// Uses the channel and productID last stored; until setPaymentInfo has been called
			// they keep their default of zero.
			RequestPaymentOrderID(channel, productID,IPaymentHandler.RequestPaymentOrderIDHandler);

		}
		/// <summary>
		/// Only logs the flag; param is not read.
		/// </summary>
		public static void RequestPaymentOrderIDResult(bool b, object param)
		{
			Debug.Log("-------------RequestPaymentOrderIDResult "+ b );

		}
		
		public static void SendVerifyPaymentOrderID()
		{
			Debug.Log("SendVerifyPaymentOrderID----:orderID="+orderID);
			VerifyPaymentOrderID(orderID,receiptData, IPaymentHandler.VerifyPaymentOrderIDHandler);
		}
		public static void VerifyPaymentOrderIDResult(bool b, object param)
		{
			Debug.Log("-------------VerifyPaymentOrderIDResult "+ b );
			
		}
	}
}



#endregion << 自定义接口 IPayment >>
