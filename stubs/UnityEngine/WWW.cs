// Stand-in for the Unity engine (UnityEngine): WWW, a real HTTP GET on a background thread.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient sClient = new HttpClient();
		volatile bool mDone;
		byte[] mBytes = new byte[0];
		string mError;

		public WWW(string url)
		{
			Task.Run(() => Fetch(url));
		}

		async Task Fetch(string url)
		{
			try
			{
				using (HttpResponseMessage r = await sClient.GetAsync(url))
				{
					if (r.IsSuccessStatusCode)
						mBytes = await r.Content.ReadAsByteArrayAsync();
					else
						mError = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				mError = e.Message;
			}
			mDone = true;
		}

		public bool isDone
		{
			get { return mDone; }
		}

		public byte[] bytes
		{
			get { return mDone ? mBytes : new byte[0]; }
		}

		// Null on success; the message on failure or a non-2xx status.
		public string error
		{
			get { return mDone ? mError : null; }
		}
	}
}
