// Stand-in for Unity's textures and sprites (Unity engine): plain pixel arrays in memory, with PNG encoding and decoding.
using System;
using System.IO;
using System.IO.Compression;
using HeadlessUnity;
using UnityEngine;

namespace UnityEngine {

	public class Texture : Object {
		protected Texture() { }
		public virtual int width { get; set; }
		public virtual int height { get; set; }

		// Rows bottom to top, as Unity keeps them; made on first use.
		Color32[] pixels;
		internal Color32[] Pixels {
			get { if (pixels == null || pixels.Length != width * height) pixels = new Color32[width * height]; return pixels; }
			set { pixels = value; }
		}
		internal void Fill(Color c) { Color32 c32 = c; Color32[] p = Pixels; for (int i = 0; i < p.Length; i++) p[i] = c32; }
	}

	public class Texture2D : Texture {
		internal Texture2D() : this(8, 8) { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>Nothing to upload: the pixels are already where they are read.</summary>
		public void Apply() { }

		/// <summary>Copies a block of RenderTexture.active (blank when there is none) into this texture at (destX, destY).</summary>
		public void ReadPixels(Rect source, int destX, int destY) {
			// With no active render texture Unity reads the screen; here nothing is drawn, so
			// every pixel of such a read comes out opaque black.
			RenderTexture src = RenderTexture.active;
			Color32[] to = Pixels;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++) {
					int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
					if (dx < 0 || dy < 0 || dx >= width || dy >= height) continue;
					bool inside = src != null && sx >= 0 && sy >= 0 && sx < src.width && sy < src.height;
					to[dy * width + dx] = inside ? src.Pixels[sy * src.width + sx] : new Color32(0, 0, 0, 255);
				}
		}

		/// <summary>An RGBA PNG of the pixels.</summary>
		public byte[] EncodeToPNG() { return Png.Encode(width, height, Pixels); }

		/// <summary>Takes the size and pixels of PNG data (a JPEG gives its size, its pixels stay blank); other data fails and leaves an 8 x 8 texture, as in Unity.</summary>
		public bool LoadImage(byte[] data) {
			int w, h;
			Color32[] p = Png.Decode(data, out w, out h);
			if (p == null && Png.JpegSize(data, out w, out h)) p = new Color32[w * h];
			if (p == null) { width = 8; height = 8; Pixels = null; return false; }
			width = w;
			height = h;
			Pixels = p;
			return true;
		}
	}

	public class RenderTexture : Texture {
		/// <summary>
		/// depth is ignored: no depth buffer is kept, since nothing is drawn.
		/// </summary>
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		/// <summary>The texture ReadPixels reads; null is the screen.</summary>
		public static RenderTexture active { get; set; }
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		/// <summary>
		/// pivot and pixelsPerUnit are dropped, where Unity keeps them on the sprite as its pivot
		/// and pixelsPerUnit properties.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) {
			return new Sprite { texture = texture, rect = rect, name = texture == null ? string.Empty : texture.name };
		}
	}
}

namespace HeadlessUnity {

	/// <summary>PNG in and out: 8- and 16-bit grey, grey-alpha, RGB, RGBA and 8-bit palette images, not interlaced.</summary>
	internal static class Png {
		static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

		public static byte[] Encode(int w, int h, Color32[] px) {
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
				for (int y = h - 1; y >= 0; y--) {
					z.WriteByte(0);
					for (int x = 0; x < w; x++) { Color32 c = px[y * w + x]; z.WriteByte(c.r); z.WriteByte(c.g); z.WriteByte(c.b); z.WriteByte(c.a); }
				}
			MemoryStream png = new MemoryStream();
			png.Write(Signature, 0, 8);
			byte[] ihdr = new byte[13];
			Put(ihdr, 0, w); Put(ihdr, 4, h);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Put(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static int Get(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }

		static void Chunk(Stream s, string type, byte[] data) {
			byte[] head = new byte[8];
			Put(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = Crc32.Update(Crc32.Update(0xFFFFFFFFu, head, 4, 4), data, 0, data.Length) ^ 0xFFFFFFFFu;
			byte[] tail = new byte[4];
			Put(tail, 0, (int)crc);
			s.Write(tail, 0, 4);
		}

		/// <summary>The pixels bottom row first, or null when the data is no PNG this reads.</summary>
		public static Color32[] Decode(byte[] d, out int w, out int h) {
			w = h = 0;
			if (d == null || d.Length < 8) return null;
			for (int i = 0; i < 8; i++) if (d[i] != Signature[i]) return null;
			int depth = 0, type = 0;
			byte[] palette = null, alphas = null;
			MemoryStream idat = new MemoryStream();
			try {
				for (int at = 8; at + 8 <= d.Length;) {
					int len = Get(d, at);
					string t = System.Text.Encoding.ASCII.GetString(d, at + 4, 4);
					int data = at + 8;
					if (t == "IHDR") {
						w = Get(d, data); h = Get(d, data + 4); depth = d[data + 8]; type = d[data + 9];
						// An interlaced PNG gives null, so LoadImage fails on it, where Unity's
						// LoadImage reads it.
						if (d[data + 12] != 0) return null;
					} else if (t == "PLTE") { palette = new byte[len]; Array.Copy(d, data, palette, 0, len); }
					else if (t == "tRNS") { alphas = new byte[len]; Array.Copy(d, data, alphas, 0, len); }
					else if (t == "IDAT") idat.Write(d, data, len);
					else if (t == "IEND") break;
					at = data + len + 4;
				}
				int channels = type == 0 || type == 3 ? 1 : type == 2 ? 3 : type == 4 ? 2 : type == 6 ? 4 : 0;
				// Bit depths 1, 2 and 4, and palette images that are not 8-bit, also give null
				// here, so LoadImage fails on PNGs that Unity loads.
				if (w <= 0 || h <= 0 || channels == 0 || (depth != 8 && depth != 16) || (type == 3 && (depth != 8 || palette == null))) return null;
				int bpp = channels * depth / 8, stride = w * bpp;
				byte[] raw = new byte[h * (stride + 1)];
				idat.Position = 0;
				using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress)) {
					int n = 0, r;
					while (n < raw.Length && (r = z.Read(raw, n, raw.Length - n)) > 0) n += r;
					if (n < raw.Length) return null;
				}
				byte[] prev = new byte[stride], cur = new byte[stride];
				Color32[] px = new Color32[w * h];
				for (int y = 0; y < h; y++) {
					int f = raw[y * (stride + 1)];
					Array.Copy(raw, y * (stride + 1) + 1, cur, 0, stride);
					for (int i = 0; i < stride; i++) {
						int a = i >= bpp ? cur[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
						int add = f == 1 ? a : f == 2 ? b : f == 3 ? (a + b) / 2 : f == 4 ? Paeth(a, b, c) : 0;
						cur[i] = (byte)(cur[i] + add);
					}
					for (int x = 0; x < w; x++) {
						int o = x * bpp, step = depth / 8;
						byte v0 = cur[o], v1 = channels > 1 ? cur[o + step] : (byte)0, v2 = channels > 2 ? cur[o + 2 * step] : (byte)0, v3 = channels > 3 ? cur[o + 3 * step] : (byte)255;
						Color32 c;
						if (type == 3) c = new Color32(palette[v0 * 3], palette[v0 * 3 + 1], palette[v0 * 3 + 2], alphas != null && v0 < alphas.Length ? alphas[v0] : (byte)255);
						else if (type == 0) c = new Color32(v0, v0, v0, 255);
						else if (type == 4) c = new Color32(v0, v0, v0, v1);
						else c = new Color32(v0, v1, v2, v3);
						px[(h - 1 - y) * w + x] = c;
					}
					byte[] swap = prev; prev = cur; cur = swap;
				}
				return px;
			} catch (Exception e) when (e is InvalidDataException || e is IndexOutOfRangeException || e is ArgumentException) {
				return null;
			}
		}

		static int Paeth(int a, int b, int c) {
			int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
			return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
		}

		/// <summary>The size in a JPEG's start-of-frame segment.</summary>
		public static bool JpegSize(byte[] d, out int w, out int h) {
			w = h = 0;
			if (d == null || d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
			for (int at = 2; at + 9 < d.Length;) {
				if (d[at] != 0xFF) return false;
				int m = d[at + 1], len = (d[at + 2] << 8) | d[at + 3];
				if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC) {
					h = (d[at + 5] << 8) | d[at + 6];
					w = (d[at + 7] << 8) | d[at + 8];
					return w > 0 && h > 0;
				}
				at += 2 + len;
			}
			return false;
		}
	}
}
