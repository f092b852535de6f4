/*
 * Declares a single Parse contract that takes no arguments and returns nothing, so implementations
 * must supply their own inputs and outputs.
 */
namespace BatchCompletor.MoviesSeance
{
    public interface IMovieSeanceParser
    {
        void Parse();
    }
}
