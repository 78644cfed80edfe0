/*
 * Checks that CompressionManager round-trips bytes and text for Gzip and Def, that text travels as
 * Base64 of UTF-16 bytes, that an out-of-range type value acts as Gzip both ways, and that
 * malformed input throws.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace Dornetix.CompressionHelper.Tests
{
    public class CompressionManagerTests
    {
        private static readonly byte[] Input = Encoding.ASCII.GetBytes("abcabcabc hello hello hello");

        [Theory]
        [InlineData(CompressType.Gzip)]
        [InlineData(CompressType.Def)]
        public void BytesRoundTrip(CompressType type)
        {
            var compressed = CompressionManager.Compress(Input, type);
            // Only Gzip output starts with the gzip magic bytes 0x1f 0x8b, so this one equality
            // checks both types.
            Assert.Equal(type == CompressType.Gzip, compressed[0] == 0x1f && compressed[1] == 0x8b);
            Assert.Equal(Input, CompressionManager.Decompress(compressed, type));
        }

        [Theory]
        [InlineData(CompressType.Gzip)]
        [InlineData(CompressType.Def)]
        public void TextRoundTripsAsBase64OfUtf16(CompressType type)
        {
            const string text = "Grüße, 世界 ✓";
            var base64 = CompressionManager.Compress(text, type);
            // Decompressing the hand-decoded Base64 exposes the raw payload: Encoding.Unicode
            // (UTF-16 little-endian) bytes, not UTF-8.
            var bytes = CompressionManager.Decompress(Convert.FromBase64String(base64), type);
            Assert.Equal(Encoding.Unicode.GetBytes(text), bytes);
            Assert.Equal(text, CompressionManager.Decompress(base64, type));
        }

        [Fact]
        public void UnlistedTypeFallsBackToGzip()
        {
            // 7 is cast into CompressType, and compressing with it still yields the gzip magic
            // bytes.
            var compressed = CompressionManager.Compress(Input, (CompressType)7);
            Assert.Equal(new byte[] { 0x1f, 0x8b }, compressed[..2]);
            var gzip = CompressionManager.Compress(Input, CompressType.Gzip);
            Assert.Equal(Input, CompressionManager.Decompress(gzip, (CompressType)7));
        }

        [Fact]
        public void InputLongerThanReadBlockComesBackWhole()
        {
            // Random bytes from a fixed seed barely compress, so the round trip runs over a large,
            // repeatable stream.
            var input = new byte[5000];
            new Random(1).NextBytes(input);
            var compressed = CompressionManager.Compress(input, CompressType.Def);
            Assert.Equal(input, CompressionManager.Decompress(compressed, CompressType.Def));
        }

        [Fact]
        public void BadInputThrows()
        {
            // The '!' is outside the Base64 alphabet, so Convert throws FormatException.
            Assert.Throws<FormatException>(() => CompressionManager.Decompress("not base64!", CompressType.Gzip));
            var deflate = CompressionManager.Compress(Input, CompressType.Def);
            // Deflate output lacks the gzip header, so reading it as Gzip throws.
            Assert.Throws<InvalidDataException>(() => CompressionManager.Decompress(deflate, CompressType.Gzip));
        }
    }
}
