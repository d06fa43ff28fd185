#region << 自定义接口 IMiniGame >>

/// <summary>
/// IMiniGame.
/// </summary>

// 开始迷你游戏
namespace UNetPkg
{
	/// <summary>
	/// Has a single call, StartMiniGame, which sends only message ID 23001 with no arguments. It
	/// passes the reply payload on only when the returned code matches.
	/// </summary>
	public class IMiniGame
	{
	    public static void StartMiniGame(NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();

			// 写入协议ID
			int MSG_ID = 23001;
			buffer.WriteInt(MSG_ID);

			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _StartMiniGame_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _StartMiniGame_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			// Other codes return without calling the callback.
			if (code != 23001) return;
			_callback(result);
		}
	}
}

#endregion << 自定义接口 IMiniGame >>
