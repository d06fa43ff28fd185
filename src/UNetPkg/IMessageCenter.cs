/*
 * Sends message-center requests to claim a message's prize, mark a message read, or refresh the
 * whole center. Each writes its message ID and, where needed, a message id, then hands the bytes
 * to NetThread.Instance. The reply comes through a processor that calls back only when the
 * returned code equals the ID sent.
 */
using UnityEngine;


#region << 自定义接口 IMessageCenter >>

/// <summary>
/// IMessageCenter.
/// </summary>

namespace UNetPkg
{
	public class IMessageCenter
	{
		// 通知服务器来领取奖励
	    public static void GetMessagePrize(int messageid, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();

			// 写入协议ID
			int MSG_ID = 21001;
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteInt(messageid);

			message = buffer.GetBuffer();
			buffer.Dispose();

			NetMessage netMessage = new NetMessage(message, _GetMessagePrize_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _GetMessagePrize_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 21001) return;
			_callback(result);
		}

		// 通知服务器标记消息已读
		public static void ReadMessage(int messageid, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 21002;
			// This sends the same one-int body as GetMessagePrize, so only 21002 versus 21001
			// separates marking a message read from claiming its prize.
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteInt(messageid);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _ReadMessage_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _ReadMessage_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 21002) return;
			_callback(result);
		}

		// 更新 Message Center 数据
		public static void UpdateMessageCenter(NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 21003;
			// There is no message id here; the request is the ID alone and asks for the center's
			// data as a whole.
			buffer.WriteInt(MSG_ID);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _UpdateMessageCenter_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _UpdateMessageCenter_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			// A code other than 21003 returns silently.
			if (code != 21003) return;
			_callback(result);
		}
	}
}

#endregion << 自定义接口 IMessageCenter >>
