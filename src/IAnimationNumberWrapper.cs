/// <summary>
/// Exposes one integer value through getNum to whatever reads it.
/// </summary>
public interface IAnimationNumberWrapper
{
    int getNum();
}
