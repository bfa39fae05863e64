/*
 * Byte-level helpers: an MD5 hex digest, GZip compression and decompression over memory streams,
 * and Serialize/Deserialize through one shared static CQ2Serializer. Every method takes and
 * returns whole byte arrays held in memory.
 */
using System.IO;

public static class SerializationUtils
{
    private static CQ2Serializer serializer = new CQ2Serializer();

    /// <summary>
    /// Returns the 16-byte hash as 32 lowercase hex characters; "x2" pads each byte to two digits,
    /// so 10 becomes "0a".
    /// </summary>
    public static string MD5(byte[] bytes)
    {
        using (var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider())
        {
            var hash = md5.ComputeHash(bytes);
            var stringBuilder = new System.Text.StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                stringBuilder.Append(hash[i].ToString("x2"));
            }
            return stringBuilder.ToString();
        }
    }

    public static byte[] GZipCompress(byte[] bytes)
    {
        using (var inputStream = new System.IO.MemoryStream(bytes))
        using (var outputStream = new System.IO.MemoryStream())
        {
            // The GZip stream must be disposed before ToArray so it writes its final block;
            // disposing it also closes outputStream, but MemoryStream.ToArray still works after
            // closing.
            using (
                var gZipStream = new System.IO.Compression.GZipStream(outputStream, System.IO.Compression.CompressionMode.Compress))
            {
                // Called as a static method so this helper runs even where Stream has its own
                // instance CopyTo, which an extension-style call would bind to instead.
                StreamExtensions.CopyTo(inputStream, gZipStream);
            }

            return outputStream.ToArray();
        }
    }

    public static byte[] GZipDecompress(byte[] bytes)
    {
        using (var inputStream = new System.IO.MemoryStream(bytes))
        using (var outputStream = new System.IO.MemoryStream())
        {
            // Input that is not valid GZip data makes the stream throw during the copy.
            using (
                var gZipStream = new System.IO.Compression.GZipStream(inputStream, System.IO.Compression.CompressionMode.Decompress)
            )
            {
                StreamExtensions.CopyTo(gZipStream, outputStream);
            }

            return outputStream.ToArray();
        }
    }

    /// <summary>
    /// Writing accepts only SavedGame while Deserialize is generic; both use the same static
    /// serializer.
    /// </summary>
    public static byte[] Serialize(global::SavedGame savedGame)
    {
        using (var outputStream = new System.IO.MemoryStream())
        {
            serializer.Serialize(outputStream, savedGame);
            return outputStream.ToArray();
        }
    }

    public static T Deserialize<T>(byte[] bytes)
    {
        using (var inputStream = new System.IO.MemoryStream(bytes))
        {
            return serializer.Deserialize<T>(inputStream);
        }
    }
}
