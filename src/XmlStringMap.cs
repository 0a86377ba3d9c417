using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using CaldeMex.Xlsx.Reader.LowLayer;

internal sealed partial class XmlStringMap
{
    private Dictionary<string, string> map;

    public XmlStringMap()
    {
        ab(new Dictionary<string, string>());
    }
    /// <summary>
    /// Any exception from locating, opening or reading the part is swallowed, so construction never
    /// fails and the map is left as it was.
    /// </summary>
    public XmlStringMap(Package package, string partUri)
    {
        try
        {
            using (Stream stream = package.GetPart(new Uri(partUri, UriKind.Relative)).GetStream())
            {
                ab(stream);
            }
        }
        catch
        {
        }
    }
    public XmlStringMap(Stream stream)
    {
        ab(stream);
    }

    private void ab(Dictionary<string, string> value)
    {
        map = value;
    }

    /// <summary>
    /// Reads a relationship part through ResourceManager: Id -> "/xl/" + Target.
    /// </summary>
    private void ab(Stream stream)
    {
        ab(new ResourceManager(stream).InternalDictionary);
    }

    /// <summary>
    /// An unknown id throws KeyNotFoundException.
    /// </summary>
    public string GetPathToSheet(string id)
    {
        return map[id];
    }
}
