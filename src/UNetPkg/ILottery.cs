#region << 自定义接口 ILottery >>

/// <summary>
/// ILottery.
/// </summary>

// 幸运抽奖
namespace UNetPkg
{
	/// <summary>
	/// Holds one request, Lottery, which sends an int id under message ID 12000. The reply payload
	/// goes to the callback only when the returned code is also 12000.
	/// </summary>
	public class ILottery
	{
		public static void Lottery(int id, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();

			// 写入协议ID
			int MSG_ID = 12000;
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteInt(id);

			message = buffer.GetBuffer();
			buffer.Dispose();

			NetMessage netMessage = new NetMessage(message, _Lottery_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _Lottery_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			// Other codes are dropped.
			if (code != 12000) return;
			_callback(result);
		}
	}
}

#endregion << 自定义接口 ILottery >>
