#region << 自定义接口 IRankList >>

/// <summary>
/// IRankList.
/// </summary>

namespace UNetPkg
{
	/// <summary>
	/// Four leaderboard requests, 20000 through 20003, each made of a message ID alone with no
	/// arguments. Each reply comes through a processor that forwards the payload only when the
	/// reply code matches.
	/// </summary>
	public class IRankList
	{
		// 请求世界分数排行榜
	    public static void GetWorldScoreRankList(NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();

			// 写入协议ID
			int MSG_ID = 20000;
			// With no parameters the request is the same on every call, so which board comes back
			// depends only on the ID.
			buffer.WriteInt(MSG_ID);

			message = buffer.GetBuffer();
			buffer.Dispose();

			NetMessage netMessage = new NetMessage(message, _GetWorldScoreRankList_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _GetWorldScoreRankList_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			// The payload goes to the callback unparsed.
			if (code != 20000) return;
			_callback(result);
		}

		// 请求世界狂热排行榜
		public static void GetWorldFeverRankList(NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 20001;
			// The processor below must keep checking 20001 to match this ID.
			buffer.WriteInt(MSG_ID);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _GetWorldFeverRankList_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _GetWorldFeverRankList_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 20001) return;
			_callback(result);
		}

		// 请求好友分数排行榜
		public static void GetFriendScoreRankList(NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 20002;
			// No friend list or user id is sent, so the request itself does not say whose friends
			// to rank.
			buffer.WriteInt(MSG_ID);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _GetFriendScoreRankList_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _GetFriendScoreRankList_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 20002) return;
			_callback(result);
		}

		// 请求好友狂热排行榜
		public static void GetFriendFeverRankList(NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 20003;
			// Last of the four; any new board needs its own processor that checks the same number
			// its request writes.
			buffer.WriteInt(MSG_ID);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _GetFriendFeverRankList_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _GetFriendFeverRankList_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			// Codes that do not match return with no callback.
			if (code != 20003) return;
			_callback(result);
		}
	}
}

#endregion << 自定义接口 IRankList >>
