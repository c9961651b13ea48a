/// <summary>
/// Single teardown call whose boolean argument passes a destroy choice along.
/// </summary>
public interface IDispose
{
    void dispose(bool destroy);
}
