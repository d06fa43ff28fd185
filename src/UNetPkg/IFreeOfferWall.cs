/*
 * Sends a single charge request carrying a one-byte channel under message ID 25001. The reply
 * payload goes to the callback only when the returned code matches.
 */
using UnityEngine;

#region << 自定义接口 IFreeOfferWall >>

/// <summary>
/// IFreeOfferWall.
/// </summary>

// 充值
namespace UNetPkg
{
	public class IFreeOfferWall
	{
		public static void Charge(byte channel, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();

			// 写入协议ID
			int MSG_ID = 25001;
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteByte(channel);

			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _Charge_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _Charge_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			// Any other code ends here with no callback.
			if (code != 25001) return;
			_callback(result);
		}
	}
}

#endregion << 自定义接口 IFreeOfferWall >>
