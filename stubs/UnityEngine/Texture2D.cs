// Stand-in for UnityEngine.Texture2D (Unity engine): a blank 1 x 1 image that encodes to a real PNG file.
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public sealed class Texture2D : Object
    {
        internal Texture2D()
        {
        }

        /// <summary>
        /// Unity encodes the texture's own pixels and size; this stub returns the same one-pixel
        /// image for every texture, so only the PNG format can be relied on.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            Chunk(png, "IHDR", new byte[] { 0, 0, 0, 1, 0, 0, 0, 1, 8, 6, 0, 0, 0 });
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Optimal, true))
            {
                zlib.Write(new byte[5], 0, 5);
            }
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void Chunk(MemoryStream png, string type, byte[] data)
        {
            byte[] body = new byte[data.Length + 4];
            for (int i = 0; i < 4; i++)
            {
                body[i] = (byte)type[i];
            }
            data.CopyTo(body, 4);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            Int(png, (uint)data.Length);
            png.Write(body, 0, body.Length);
            Int(png, ~crc);
        }

        private static void Int(MemoryStream png, uint value)
        {
            png.Write(new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, 4);
        }
    }
}
