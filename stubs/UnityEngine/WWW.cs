// Engine stand-in (UnityEngine.WWW): fetches http(s) addresses for real and file:// ones from disk,
// at once. On failure error says why and texture is a blank 8x8 texture, as the engine gives.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public class WWW
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		private readonly string url;
		public byte[] bytes { get; }
		public string error { get; }
		public bool isDone { get { return true; } }

		public WWW(string url)
		{
			this.url = url;
			try
			{
				bytes = url.StartsWith("file://") ? File.ReadAllBytes(new Uri(url).LocalPath) : client.GetByteArrayAsync(url).GetAwaiter().GetResult();
			}
			catch (Exception e)
			{
				error = e.Message;
				bytes = new byte[0];
			}
		}

		/// <summary>A PNG's size is read from its header; anything else is a blank 8x8 texture.</summary>
		public Texture2D texture
		{
			get
			{
				bool png = error == null && bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
				Texture2D t = png ? new Texture2D(BigEndian(16), BigEndian(20)) : new Texture2D(8, 8);
				t.name = png ? Path.GetFileName(url) : "blank";
				return t;
			}
		}

		private int BigEndian(int at) { return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3]; }
	}
}
