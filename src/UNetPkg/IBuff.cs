#region << 自定义接口 IBuff >>

/// <summary>
/// IBuff.
/// </summary>

namespace UNetPkg
{
	/// <summary>
	/// Two static buff requests, each sending one int id after its message ID and routing the reply
	/// through a processor that checks that same ID.
	/// </summary>
	public class IBuff
	{
		// 升级
		public static void BuffUpgrade(int id, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();

			// 写入协议ID
			int MSG_ID = 22001;
			// BuffUpgrade and AddBuffTime send the same body, a single id, so only 22001 versus
			// 22002 separates an upgrade from a time extension.
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteInt(id);

			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _BuffUpgrade_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _BuffUpgrade_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			// A reply with any other code is dropped without calling back.
			if (code != 22001) return;
			_callback(result);
		}

		// 延长
		public static void AddBuffTime(int id, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 22002;
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteInt(id);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _AddBuffTime_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _AddBuffTime_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 22002) return;
			_callback(result);
		}
	}
}

#endregion << 自定义接口 IBuff >>
