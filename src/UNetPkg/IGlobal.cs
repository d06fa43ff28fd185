#region << 自定义接口 IGlobal >>

/// <summary>
/// IGlobal.
/// </summary>

namespace UNetPkg
{
	/// <summary>
	/// Static requests for global settings, code checks and server time. Each ties a message ID to
	/// a processor that forwards the raw payload only when the reply code equals that ID.
	/// </summary>
	public class IGlobal
	{
		// 获取全局配置 
	    public static void GetServerGlobalSetting(NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 16001;
			// No arguments follow the ID, so every settings request is the same bytes.
			buffer.WriteInt(MSG_ID);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _GetServerGlobalSetting_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _GetServerGlobalSetting_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 16001) return;
			_callback(result);
		}

		// 判定兑换码是否有效
		public static void VerifyPassCode(string passCode, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 16003;
			// VerifyPassCode and VerifyGiftCode both send one length-prefixed string and differ
			// only in ID, 16003 versus 16004.
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteUTF8WithLength(passCode);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _VerifyPassCode_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _VerifyPassCode_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			// For any other code it returns and the callback is not run.
			if (code != 16003) return;
			_callback(result);
		}

		// 判定新版Gift Code是否有效
		public static void VerifyGiftCode(string giftCode, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 16004;
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteUTF8WithLength(giftCode);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _VerifyGiftCode_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _VerifyGiftCode_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 16004) return;
			_callback(result);
		}

		// 获取服务器时间
		public static void GetServerTime(NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 10016;
			// GetServerTime uses 10016, outside the 16000 range of the other calls in this class,
			// and its processor checks that same value.
			buffer.WriteInt(MSG_ID);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _GetServerTime_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _GetServerTime_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			// The payload is not read here, so turning it into a time is left to the callback.
			if (code != 10016) return;
			_callback(result);
		}
	}
}

#endregion << 自定义接口 IGlobal >>
