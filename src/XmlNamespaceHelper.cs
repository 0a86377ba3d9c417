using System.Xml;
using CaldeMex.Xlsx.Reader.Utilities;

/// <summary>
/// Has no instance state; callers use its static ad helper, passing the owner document of the node
/// being queried.
/// </summary>
internal sealed class XmlNamespaceHelper
{
    public XmlNamespaceHelper()
    {
    }

    public static XmlNamespaceManager ad(XmlDocument document)
    {
        return Helper.GetNamespaceManager(document);
    }
}
