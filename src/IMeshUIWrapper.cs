/// <summary>
/// Disposable wrapper with settable basic and local alpha and read-only global alpha.
/// </summary>
public interface IMeshUIWrapper : IDispose
{
    float basicAlpha { get; set; }
    float localAlpha { get; set; }
    float globalAlpha { get; }
}
