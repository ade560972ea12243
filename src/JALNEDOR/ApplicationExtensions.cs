/*
 * Compares dotted version strings part by part, as numbers.
 */
namespace JALNEDOR
{
    public static class ApplicationExtensions
    {
        /// <summary>
        /// バージョン (1.2.3 の形) を比べる。a が新しければ 1、古ければ -1、同じなら 0
        /// </summary>
        public static int CompareVersion(string a, string b)
        {
            string[] aParts = a.Split('.');
            string[] bParts = b.Split('.');
            for (int i = 0; i < aParts.Length || i < bParts.Length; i++)
            {
                // Missing parts count as 0, so "1.2" equals "1.2.0". Parts compare as numbers, so
                // "1.10" is newer than "1.9". A part that is not a number makes int.Parse throw.
                int aNumber = i < aParts.Length ? int.Parse(aParts[i]) : 0;
                int bNumber = i < bParts.Length ? int.Parse(bParts[i]) : 0;
                if (aNumber != bNumber)
                {
                    return aNumber > bNumber ? 1 : -1;
                }
            }
            return 0;
        }
    }
}
