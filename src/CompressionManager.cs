/*
 * Compresses and decompresses byte arrays as GZip or raw Deflate, chosen by CompressType; any
 * value outside the enum falls back to GZip. The string overloads wrap the byte methods: Compress
 * encodes text as UTF-16 and returns Base64, and Decompress reverses both steps, so a string from
 * one only round-trips through the other with the same CompressType.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Dornetix.CompressionHelper
{
    public class CompressionManager
    {
        public static byte[] Decompress(byte[] data, CompressType commpressType)
        {
            MemoryStream compressStream = new MemoryStream();

            compressStream.Write(data, 0, data.Length);
            // Rewinding after the copy is required, or the decompressor would start reading at the
            // end and return an empty array.
            compressStream.Position = 0;

            Stream decompressStream;
            switch (commpressType)
            {
                case CompressType.Gzip:
                    // leaveOpen true keeps compressStream open when the decompressor closes, since
                    // this method disposes compressStream separately.
                    decompressStream = new GZipStream(compressStream, CompressionMode.Decompress, true);
                    break;
                case CompressType.Def:
                    decompressStream = new DeflateStream(compressStream, CompressionMode.Decompress, true);
                    break;
                default:
                    decompressStream = new GZipStream(compressStream, CompressionMode.Decompress, true);
                    break;
            }
            byte[] block = new byte[1024];
            MemoryStream targetStream = new MemoryStream();
            // Copies in 1024-byte blocks until Read returns 0; a 2500-byte result takes reads of
            // 1024, 1024 and 452.
            int len = decompressStream.Read(block, 0, block.Length);
            while (len > 0)
            {
                targetStream.Write(block, 0, len);
                len = decompressStream.Read(block, 0, block.Length);
            }
            decompressStream.Close();
            decompressStream.Dispose();
            compressStream.Close();
            compressStream.Dispose();

            var result = targetStream.ToArray();
            targetStream.Close();
            targetStream.Dispose();
            return result;
        }

        public static byte[] Compress(byte[] data, CompressType commpressType)
        {
            var memoryStream = new MemoryStream();

            Stream compressStream;
            switch (commpressType)
            {
                case CompressType.Gzip:
                    compressStream = new GZipStream(memoryStream, CompressionMode.Compress, true);
                    break;
                case CompressType.Def:
                    compressStream = new DeflateStream(memoryStream, CompressionMode.Compress, true);
                    break;
                default:
                    compressStream = new GZipStream(memoryStream, CompressionMode.Compress, true);
                    break;
            }
            compressStream.Write(data, 0, data.Length);
            // Closing the compressor writes its final block and footer into memoryStream, so
            // ToArray must come after this; leaveOpen true keeps memoryStream readable here.
            compressStream.Close();
            compressStream.Dispose();

            var result = memoryStream.ToArray();
            memoryStream.Close();
            memoryStream.Dispose();
            return result;
        }

        public static string Decompress(string data, CompressType commpressType)
        {
            // Malformed Base64 throws FormatException before any decompression starts.
            var dataBytes = Convert.FromBase64String(data);
            return System.Text.Encoding.Unicode.GetString(Decompress(dataBytes,commpressType));
        }

        public static string Compress(string data, CompressType commpressType)
        {
            // Encoding.Unicode yields two bytes per char, so a 5-char string enters compression as
            // 10 bytes.
            var dataBytes = System.Text.Encoding.Unicode.GetBytes(data);
            return Convert.ToBase64String(Compress(dataBytes, commpressType));
        }
    }
}
