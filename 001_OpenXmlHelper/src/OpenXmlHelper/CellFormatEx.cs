/*
 * Holds one cell's style index, which starts at zero until Set replaces it.
 */
namespace OpenXmlHelper
{
    internal class CellFormatEx
    {
        public uint uStyleIndex;

        public CellFormatEx()
        {
            uStyleIndex = 0;
        }

        public void Set(uint fmtIdx)
        {
            uStyleIndex = fmtIdx;
        }
    }
}
