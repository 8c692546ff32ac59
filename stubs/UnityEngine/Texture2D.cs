// Stand-in for the Unity engine's Texture2D: nothing renders here, so a texture keeps its blank
// pixels; EncodeToPNG gives a valid PNG of them.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3,
	}


	public class Texture2D : Object
	{
		private readonly int width;
		private readonly int height;

		/// <summary>
		/// The format and mipChain are ignored here; Unity uses them for the pixel format and
		/// mipmaps.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Does nothing here, unlike Unity, which copies this screen rectangle into the pixels at
		/// destX, destY.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		/// <summary> An 8-bit RGB PNG: signature, IHDR, one zlib IDAT of unfiltered rows, IEND. </summary>
		public byte[] EncodeToPNG()
		{
			var header = new MemoryStream();
			WriteInt(header, width);
			WriteInt(header, height);
			header.Write(new byte[] { 8, 2, 0, 0, 0 });

			var pixels = new MemoryStream();
			using (var zlib = new ZLibStream(pixels, CompressionLevel.Optimal, true))
			{
				var row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++)
				{
					zlib.Write(row);
				}
			}

			var png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
			WriteChunk(png, "IHDR", header.ToArray());
			WriteChunk(png, "IDAT", pixels.ToArray());
			WriteChunk(png, "IEND", Array.Empty<byte>());
			return png.ToArray();
		}

		private static void WriteChunk(Stream png, string type, byte[] data)
		{
			byte[] typeAndData = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type).CopyTo(typeAndData, 0);
			data.CopyTo(typeAndData, 4);
			WriteInt(png, data.Length);
			png.Write(typeAndData);
			WriteInt(png, (int)Crc32(typeAndData));
		}

		private static void WriteInt(Stream stream, int value)
		{
			stream.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
		}

		private static uint Crc32(byte[] bytes)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in bytes)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
				{
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
				}
			}
			return ~crc;
		}
	}
}
