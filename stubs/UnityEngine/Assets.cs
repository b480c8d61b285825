// Stand-in for Unity's asset types (UnityEngine): Material, Texture, Texture2D (plain data: size and encoded bytes), TextureFormat, TextAsset.
using System;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);
	}

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public enum TextureFormat { ARGB32 = 5, DXT1 = 10, DXT5 = 12 }

	public sealed class Texture2D : Texture
	{
		static readonly byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
		byte[] data;

		internal Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = Be(data, 16, 4); height = Be(data, 20, 4);
			}
			else if (data[0] == 0xFF && data[1] == 0xD8)
			{
				int i = 2;
				for (; i + 9 < data.Length; i += 2 + Be(data, i + 2, 2))
				{
					if (data[i] != 0xFF) return false;
					byte m = data[i + 1];
					if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC) break;
				}
				if (i + 9 >= data.Length) return false;
				height = Be(data, i + 5, 2); width = Be(data, i + 7, 2);
			}
			else return false;
			this.data = data;
			return true;
		}

		static int Be(byte[] d, int at, int n) { int v = 0; for (int k = 0; k < n; k++) v = v << 8 | d[at + k]; return v; }

		public byte[] EncodeToPNG() => data ?? blankPng;
		public byte[] EncodeToJPG() => data ?? blankPng;
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}
}
