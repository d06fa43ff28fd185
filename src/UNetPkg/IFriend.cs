#region << 自定义接口 IFriend >>

/// <summary>
/// IFriend.
/// </summary>

namespace UNetPkg
{
	/// <summary>
	/// Static friend requests. Each writes its message ID, the target id and, for VerifyFriend, an
	/// accept flag, then hands a NetMessage to NetThread whose processor calls back only on the
	/// matching code.
	/// </summary>
	public class IFriend
	{
		// 发送添加 Friend 申请
		public static void AddFriend(int id, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();

			// 写入协议ID
			int MSG_ID = 13000;
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteInt(id);

			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _AddFriend_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _AddFriend_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			// A reply code other than 13000 is ignored.
			if (code != 13000) return;
			_callback(result);
		}

		// 发送验证 Friend 申请
		public static void VerifyFriend(int id, bool allow, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 13001;
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteInt(id);
			// The flag follows the id, so the body is an int then a bool, and swapping them
			// changes the bytes sent.
			buffer.WriteBool(allow);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _VerifyFriend_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _VerifyFriend_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 13001) return;
			_callback(result);
		}

		// 发送寻找朋友协议
		public static void FindFriend(int id, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 13002;
			// FindFriend sends the same one-int body as AddFriend and RemoveFriend, so the message
			// ID alone separates a lookup from an add or a removal.
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteInt(id);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _FindFriend_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _FindFriend_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 13002) return;
			_callback(result);
		}

		// 发送删除 Friend 申请
		public static void RemoveFriend(int id, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 13005;
			// The IDs in this class are 13000, 13001, 13002 and 13005, and each processor must
			// check the same number its request writes.
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteInt(id);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _RemoveFriend_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _RemoveFriend_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			// When the code is not 13005 the method returns, and the callback given to
			// RemoveFriend never runs.
			if (code != 13005) return;
			_callback(result);
		}
	}
}

#endregion << 自定义接口 IFriend >>
