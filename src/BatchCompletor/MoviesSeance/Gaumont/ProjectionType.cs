/*
 * Turns a free-text format name into one of the fixed Gaumont projection labels by testing its
 * words against each label in a set priority order.
 */
using System.Linq;

namespace BatchCompletor.MoviesSeance.Gaumont
{
    public class ProjectionType
    {
        public const string VostfImax = "VOSTFIMAX";
        public const string VostfImax3D = "VOSTFIMAX 3D";
        public const string VfImax = "VFIMAX";
        public const string VfImax3D = "VFIMAX 3D";
        public const string Vostf = "VOSTF";
        public const string Vostf3D = "VOSTF 3D";
        public const string Vf = "VF";
        public const string Vf3D = "VF3D";
        public const string Vost = "VOST";
        public const string Vost3D = "VOST 3D";
        public const string Vo = "VO";
        public const string Vo3D = "VO 3D";

        private const string D3 = "3D";


        /// <summary>
        /// The term is split on spaces, commas are removed, and each word is tested with Contains,
        /// so the matches are case-sensitive substring checks. Longer labels are tested first
        /// because shorter ones are substrings of them: VOSTFIMAX contains VOSTF, VOST and VO. A 3D
        /// variant is chosen when any word contains 3D. For example, "VOSTF, 3D" gives the words
        /// VOSTF and 3D. Neither contains VOSTFIMAX or VFIMAX, so the VOSTF test returns "VOSTF
        /// 3D". With no match the result is empty, and a null term throws.
        /// </summary>
        public static string GetItem(string term)
        {
            var splittedWordFromTerm
                  = term.Split(' ').Select(a => a.Replace(",", string.Empty).Trim()).ToList();
            if (splittedWordFromTerm.Any(a => a.Contains(VostfImax))
                && splittedWordFromTerm.Any(a => a.Contains(D3)))
                return VostfImax3D;
            if (splittedWordFromTerm.Any(a => a.Contains(VostfImax))) return VostfImax;

            if (splittedWordFromTerm.Any(a => a.Contains(VfImax))
                && splittedWordFromTerm.Any(a => a.Contains(D3)))
                return VfImax3D;
            if (splittedWordFromTerm.Any(a => a.Contains(VfImax))) return VfImax;

            if (splittedWordFromTerm.Any(a => a.Contains(Vostf))
                && splittedWordFromTerm.Any(a => a.Contains(D3)))
                return Vostf3D;
            if (splittedWordFromTerm.Any(a => a.Contains(Vostf))) return Vostf;

            if (splittedWordFromTerm.Any(a => a.Contains(Vf))
                && splittedWordFromTerm.Any(a => a.Contains(D3)))
                return Vf3D;
            if (splittedWordFromTerm.Any(a => a.Contains(Vf))) return Vf;


            if (splittedWordFromTerm.Any(a => a.Contains(Vost))
                && splittedWordFromTerm.Any(a => a.Contains(D3)))
                return Vost3D;
            if (splittedWordFromTerm.Any(a => a.Contains(Vost))) return Vost;

            if (splittedWordFromTerm.Any(a => a.Contains(Vo))
                && splittedWordFromTerm.Any(a => a.Contains(D3)))
                return Vo3D;
            if (splittedWordFromTerm.Any(a => a.Contains(Vo))) return Vo;

            return string.Empty;


        }


    }
}
