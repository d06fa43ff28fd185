/*
 * Builds the account requests sent to the server. Each static method writes an int message ID and
 * then its arguments into a ByteStreamWriter, takes the bytes, and hands them to
 * NetThread.Instance in a NetMessage along with a matching processor and the caller's callback.
 * When a processor is called with a code and a payload, it passes the payload to the callback only
 * if the code equals the ID that was sent, and any other code is dropped silently. The ID written
 * at the head of each request must stay equal to the one its processor checks.
 */
using UnityEngine;

#region << 自定义接口 IAccount >>

/// <summary>
/// IAccount.
/// </summary>

namespace UNetPkg
{
	/// <summary>
	/// All members are static and keep no state, so requests can be made from anywhere without an
	/// instance.
	/// </summary>
	public class IAccount
	{
		// 玩家新建帐号
		public static void NewAccount(byte channelid, string channelAccount, string channelSession, string mac, string udid, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();

			// 写入协议ID
			int MSG_ID = 10001;
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteByte(channelid);
			// The four strings are written length-prefixed in the order account, session, mac,
			// udid, and changing that order changes the bytes sent.
			buffer.WriteUTF8WithLength(channelAccount);
			buffer.WriteUTF8WithLength(channelSession);
			buffer.WriteUTF8WithLength(mac);
			buffer.WriteUTF8WithLength(udid);

			// GetBuffer is read before Dispose, so the message holds the written bytes before the
			// writer is released.
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			// The processor is passed as a method group and the callback goes in with it, so
			// handling the reply needs no state in this class.
			NetMessage netMessage = new NetMessage(message, _NewAccount_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
			
			// DEBUG 
			Debug.Log("Get New Account : Channel=" + channelid + " ChannelAccount=" + channelAccount + " MAC=" + mac + " UDID=" + udid);
		}
		/// <summary>
		/// Called with a reply code, a payload and the callback given to NewAccount. For any code
		/// other than 10001 it returns without calling back, so the caller hears nothing.
		/// </summary>
		public static void _NewAccount_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 10001) return;
			_callback(result);
		}

		// 玩家重置存档码
		public static void GetSessionID(int userid, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 10002;
			// Only the user id follows the message ID, and the reply comes back through
			// _GetSessionID_Processor.
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteInt(userid);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _GetSessionID_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _GetSessionID_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 10002) return;
			_callback(result);
		}

		// 玩家登陆
		public static void Login(string itemmd5, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 10003;
			// Login sends only the given string after the ID, so anything the server needs must be
			// inside that one string.
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteUTF8WithLength(itemmd5);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _Login_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _Login_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 10003) return;
			_callback(result);
		}

		// 玩家上传自己的分数
		public static void UploadHighScore(int score, int reviveMoney, int gem, int flag, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 23002;
			// Unlike the other calls in this class, this one uses an ID in the 23000 range, and
			// its processor checks the same 23002.
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteInt(score);
			buffer.WriteInt(reviveMoney);
			// Four ints in this order: score, reviveMoney, gem, flag.
			buffer.WriteInt(gem);
			buffer.WriteInt(flag);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _UploadHighScore_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _UploadHighScore_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 23002) return;
			_callback(result);
		}

		// 玩家命名
		public static void ChangeName(string newname, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 10005;
			// The new name is written as given, with no length or content check before sending.
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteUTF8WithLength(newname);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _ChangeName_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _ChangeName_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 10005) return;
			_callback(result);
		}

		// 玩家去朋友家
		public static void GotoFriendHouse(int friendid, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 10006;
			// GotoFriendHouse, CleanFriendHouse and ExitFriendHouse all send the same single int
			// friend id. Only their message IDs, 10006, 10011 and 10012, tell them apart.
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteInt(friendid);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _GotoFriendHouse_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _GotoFriendHouse_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 10006) return;
			_callback(result);
		}

		// 玩家清理朋友房间的道具
		public static void CleanFriendHouse(int friendid, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 10011;
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteInt(friendid);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _CleanFriendHouse_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _CleanFriendHouse_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 10011) return;
			_callback(result);
		}

		// 玩家离开朋友家
		public static void ExitFriendHouse(int friendid, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 10012;
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteInt(friendid);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _ExitFriendHouse_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _ExitFriendHouse_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 10012) return;
			_callback(result);
		}

		// 玩家领取登录奖励
		public static void GetLoginPrize(NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 10013;
			// There are no arguments, so the message is the ID alone and is the same on every
			// call.
			buffer.WriteInt(MSG_ID);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _GetLoginPrize_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _GetLoginPrize_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 10013) return;
			_callback(result);
		}

		// 玩家获取最新资源版本号
		public static void GetResVersion(NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 10015;
			buffer.WriteInt(MSG_ID);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _GetResVersion_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		/// <summary>
		/// Like every processor here, it hands the payload over unparsed and leaves decoding to the
		/// callback.
		/// </summary>
		public static void _GetResVersion_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 10015) return;
			_callback(result);
		}

		// 玩家上报新手引导步骤
		public static void UploadTutorialStep(byte step, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 10017;
			// The step is written as one byte, so only values 0 to 255 can be sent.
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteByte(step);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _UploadTutorialStep_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _UploadTutorialStep_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 10017) return;
			_callback(result);
		}

		// Arcade系列道具 客户端向服务器索取改变值
		public static void GetPlayerMoney(NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();
			
			// 写入协议ID
			int MSG_ID = 10018;
			// There are no parameters, and any changed values reach the caller only through the
			// callback payload.
			buffer.WriteInt(MSG_ID);
			
			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _GetPlayerMoney_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _GetPlayerMoney_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			if (code != 10018) return;
			_callback(result);
		}
	}
}

#endregion << 自定义接口 IAccount >>
