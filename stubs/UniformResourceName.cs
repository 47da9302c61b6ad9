// Stand-in for the host's UniformResourceName library: only the members that the plug-in calls.
namespace UniformResourceName;

public sealed record Urn(string Nss)
{
    public static Urn FromNss(string nss) => new(nss);
}
