/*
 * Abstract base that keeps two read-only integers from its constructor for subclasses, each of
 * which must implement Compute.
 */
namespace Evrifen.CompletorPhoto
{
    public abstract class CompletorFactory
    {
        protected readonly int Start;
        protected readonly int OffSet;

        public abstract void Compute();

        protected CompletorFactory(int start, int offset)
        {
            Start = start;
            OffSet = offset;
        }
    }
}
