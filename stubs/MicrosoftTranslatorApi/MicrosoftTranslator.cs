// Stand-in for the outside MicrosoftTranslatorApi library, which can't be had here. The rating
// parsers only build a translator and never call it, so the stand-in holds the types and the
// constructor alone.
namespace MicrosoftTranslatorApi
{
    public interface ITranslator
    {
    }

    public class MicrosoftTranslator : ITranslator
    {
    }
}
