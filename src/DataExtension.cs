/*
 * Extension methods that round-trip an object through BinaryFormatter bytes. ObjectToByteArray
 * serializes it into a MemoryStream. ByteArrayToObject copies the bytes into a new stream,
 * deserializes them and casts the result to T, so a wrong T throws.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

public static class DataExtension
{
    public static byte[] ObjectToByteArray(this System.Object obj)
    {
        BinaryFormatter bf = new BinaryFormatter();
        using (var ms = new MemoryStream())
        {
            bf.Serialize(ms, obj);
            return ms.ToArray();
        }
    }

    public static T ByteArrayToObject<T>(this byte[] arrBytes)
    {
        using (var memStream = new MemoryStream())
        {
            var binForm = new BinaryFormatter();
            memStream.Write(arrBytes, 0, arrBytes.Length);
            // Write leaves the position at the end, so the stream must be rewound before
            // Deserialize can read any data.
            memStream.Seek(0, SeekOrigin.Begin);
            var obj = binForm.Deserialize(memStream);
            return (T)obj;
        }
    }

}
