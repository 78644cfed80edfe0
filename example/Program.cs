/*
 * Joins the arguments into one string, then for Gzip and Def prints its Base64 compression and the
 * decompressed text.
 */
using System;
using Dornetix.CompressionHelper;

var text = string.Join(" ", args);
foreach (var type in new[] { CompressType.Gzip, CompressType.Def })
{
    var base64 = CompressionManager.Compress(text, type);
    Console.WriteLine($"{type}: {base64}");
    Console.WriteLine(CompressionManager.Decompress(base64, type));
}
