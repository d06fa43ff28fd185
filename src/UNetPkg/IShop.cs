#region << 自定义接口 IShop >>

/// <summary>
/// IShop.
/// </summary>

// 购买道具
namespace UNetPkg
{
	/// <summary>
	/// Holds one call, Buy, which sends an int id under message ID 24001. The reply payload goes to
	/// the callback only when the returned code is also 24001.
	/// </summary>
	public class IShop
	{
		public static void Buy(int id, NET_FINISH_CALL_BACK_HANDLER _callbackHandler)
		{
			byte[] message = null;
			ByteStreamWriter buffer = new ByteStreamWriter();

			// 写入协议ID
			int MSG_ID = 24001;
			buffer.WriteInt(MSG_ID);
			// 写入请求参数
			buffer.WriteInt(id);

			message = buffer.GetBuffer();
			buffer.Dispose();
			
			NetMessage netMessage = new NetMessage(message, _Buy_Processor, _callbackHandler);
			NetThread.Instance.AddRequest(netMessage);
		}
		public static void _Buy_Processor(int code, byte[] result, NET_FINISH_CALL_BACK_HANDLER _callback)
		{
			// Any other code is ignored.
			if (code != 24001) return;
			_callback(result);
		}
	}
}

#endregion << 自定义接口 IShop >>
