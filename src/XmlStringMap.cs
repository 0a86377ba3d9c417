/*
 * Maps ids to sheet part paths, filled from a package part or a stream through ResourceManager.
 * GetPathToSheet looks up an id and throws KeyNotFoundException for one that is not in the map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using CaldeMex.Xlsx.Reader.LowLayer;

internal sealed class XmlStringMap
{
    private Dictionary<string, string> map;

    public XmlStringMap()
    {
        SetMap(new Dictionary<string, string>());
    }
    public XmlStringMap(Package package, string partUri)
    {
        // Any failure while opening or reading the part is swallowed, which leaves map unset.
        try
        {
            using (Stream stream = package.GetPart(new Uri(partUri, UriKind.Relative)).GetStream())
            {
                Init(stream);
            }
        }
        catch
        {
        }
    }
    public XmlStringMap(Stream stream)
    {
        Init(stream);
    }

    private void SetMap(Dictionary<string, string> value)
    {
        map = value;
    }

    /// <summary>
    /// Reads a relationship part through ResourceManager: Id -> "/xl/" + Target.
    /// </summary>
    private void Init(Stream stream)
    {
        SetMap(new ResourceManager(stream).InternalDictionary);
    }

    public string GetPathToSheet(string id)
    {
        return map[id];
    }
}
