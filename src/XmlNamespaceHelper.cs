/// <summary>
/// Has no instance state; callers use its static ad helper, passing the owner document of the node
/// being queried.
/// </summary>
internal sealed class XmlNamespaceHelper
{
    public XmlNamespaceHelper()
    {
    }
}
