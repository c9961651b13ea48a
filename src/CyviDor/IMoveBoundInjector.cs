/*
 * Gives an object the IMoveBoundProvider it uses for legal move points.
 */
namespace CyviDor
{
    public interface IMoveBoundInjector
    {
        void setMoveBoundProvider(IMoveBoundProvider provider);
    }
}
