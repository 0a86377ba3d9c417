using System.Xml;
using CaldeMex.Xlsx.Reader.Utilities;

/// <summary>
/// Has no instance state; callers use its static GetNamespaceManager helper, passing the owner
/// document of the node being queried.
/// </summary>
internal sealed class XmlNamespaceHelper
{
    public XmlNamespaceHelper()
    {
    }

    public static XmlNamespaceManager GetNamespaceManager(XmlDocument document)
    {
        return Helper.GetNamespaceManager(document);
    }
}
