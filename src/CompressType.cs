/*
 * Names the two formats the compression helpers support; Def selects Deflate.
 */
namespace Dornetix.CompressionHelper
{
    public enum CompressType
    {
        Gzip,
        Def
    }
}
