// Stand-in for Easy Save 2: arrays kept in files under Application.persistentDataPath, addressed "file?tag=key",
// several tags to a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine;

public static class ES2
{
    /// <summary>
    /// Takes only arrays of structs and writes their raw bytes in a layout of its own, unlike Easy
    /// Save 2, which also saves strings and other types in its own format.
    /// </summary>
    public static void Save<T>(T[] data, string identifier) where T : struct
    {
        string path, tag;
        Parse(identifier, out path, out tag);
        var entries = Read(path);
        entries[tag] = MemoryMarshal.AsBytes(data.AsSpan()).ToArray();
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (var writer = new BinaryWriter(File.Create(path)))
        {
            foreach (var entry in entries)
            {
                writer.Write(entry.Key);
                writer.Write(entry.Value.Length);
                writer.Write(entry.Value);
            }
        }
    }

    public static bool Exists(string identifier)
    {
        string path, tag;
        Parse(identifier, out path, out tag);
        return Read(path).ContainsKey(tag);
    }

    public static T[] LoadArray<T>(string identifier) where T : struct
    {
        string path, tag;
        Parse(identifier, out path, out tag);
        byte[] bytes;
        if (!Read(path).TryGetValue(tag, out bytes))
            throw new FileNotFoundException("ES2: nothing saved as " + identifier, path);
        return MemoryMarshal.Cast<byte, T>(bytes).ToArray();
    }

    // "data.alley?tag=PL" -> the file data.alley in the data folder, tag PL; no tag is the tag "".
    private static void Parse(string identifier, out string path, out string tag)
    {
        int q = identifier.IndexOf('?');
        string file = q < 0 ? identifier : identifier.Substring(0, q);
        tag = q < 0 ? "" : identifier.Substring(q + 1).Replace("tag=", "");
        path = Path.Combine(Application.persistentDataPath, file);
    }

    private static Dictionary<string, byte[]> Read(string path)
    {
        var entries = new Dictionary<string, byte[]>();
        if (!File.Exists(path)) return entries;
        using (var reader = new BinaryReader(File.OpenRead(path)))
        {
            while (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                string tag = reader.ReadString();
                entries[tag] = reader.ReadBytes(reader.ReadInt32());
            }
        }
        return entries;
    }
}
