// Stand-in for the game engine (UnityEngine): WWW, a GET with the platform's HTTP client, so that
// the standard HTTP_PROXY setting applies. The game runs on while it downloads.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		readonly Task<byte[]> mDownload;

		public WWW(string url)
		{
			var client = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };
			mDownload = client.GetByteArrayAsync(url);
		}

		public bool isDone { get { return mDownload.IsCompleted; } }

		/// <summary>The body, or "" when the download failed.</summary>
		public string text { get { return mDownload.IsCompletedSuccessfully ? Encoding.UTF8.GetString(mDownload.Result) : ""; } }

		/// <summary>A texture of the PNG's width and height, read from its header, or null.</summary>
		public Texture texture
		{
			get
			{
				if (!mDownload.IsCompletedSuccessfully)
					return null;
				byte[] png = mDownload.Result;
				if (png.Length < 24 || Encoding.ASCII.GetString(png, 1, 3) != "PNG")
					return null;
				return new Texture { width = BigEndian(png, 16), height = BigEndian(png, 20) };
			}
		}

		static int BigEndian(byte[] b, int at)
		{
			return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
		}
	}
}
