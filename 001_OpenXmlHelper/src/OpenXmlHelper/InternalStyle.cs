/*
 * Gives stable numbers to distinct background colors and to distinct font and color combinations,
 * so each one is stored once and then referred to by index. InternalStylesTable.GetStyle converts
 * both colors with CorrectRGB, asks its InternalFillsTable for the background's fill index, and
 * then looks the resulting InternalStyle up in its dictionary, appending it to the list when it is
 * absent. In both tables the dictionary values stay in step with the list: a style's value is its
 * position in the list, and a fill's value is its position plus three. The value 0xFFFFFFFF means
 * no color and is never stored as a fill.
 */
using System.Collections.Generic;

namespace OpenXmlHelper
{
    #region InternalFillsTable: we store here the different fills
    internal class InternalFillsTable
    {
        private Dictionary<uint, uint> m_fillDict;
        private List<uint> m_fills;
        
        public InternalFillsTable()
        {
            m_fillDict = new Dictionary<uint, uint>();//RGB to index
            m_fills = new List<uint>();
        }
        
        public List<uint> Fills
        {
            get { return m_fills; }
        }
        
        /// <summary>
        /// Returns the index already given to a color, or appends the color; for example, on an
        /// empty table the first new color gets 3, the next distinct one gets 4, and asking for the
        /// first color again returns 3.
        /// </summary>
        public uint GetFill(uint uColor)
        {
            if (uColor == 0xFFFFFFFF) return 0xFFFFFFFF;
            uint uIndex;
            if (m_fillDict.TryGetValue(uColor, out uIndex))
            {
                return uIndex;
            }
            
            uIndex = (uint)(m_fills.Count + 3);//we start at 3.
            m_fillDict.Add(uColor, uIndex);
            m_fills.Add(uColor);
            return uIndex;
        }
    }
    #endregion

    #region InternalStylesTable: we store here the different styles and the fills
    internal class InternalStylesTable
    {
        private Dictionary<InternalStyle, int> m_stylesDict;
        private List<InternalStyle> m_styles;

        private InternalFillsTable m_fillTable;

        public InternalStylesTable()
        {
            m_stylesDict = new Dictionary<InternalStyle, int>();
            m_styles = new List<InternalStyle>();
            m_fillTable = new InternalFillsTable();

            // The default style at index 0 has no bold, italic or underline, and uses the no-color
            // value for both its fill and its text color.
            InternalStyle pStyle = new InternalStyle(false, false, false, 0xFFFFFFFF, 0xFFFFFFFF);
            m_stylesDict.Add(pStyle, 0); //0 : default style
            m_styles.Add(pStyle);
        }
        
        public List<InternalStyle> Styles
        {
            get { return m_styles; }
        }

        public InternalFillsTable Fills
        {
            get { return m_fillTable; }
        }
       
        /// <summary>
        /// Swaps the lowest and third bytes and drops the top byte; for example, 0x00112233 gives
        /// uLow 0x33, uHigher 0x22 and uHighest 0x11, so the result is 0x332211.
        /// </summary>
        public static uint CorrectRGB(uint urgb)
        {
            if (urgb == 0xFFFFFFFF) return urgb;
            uint uLow = urgb & 0xFF;
            uint uHigher = (urgb >> 8) & 0xFF;
            uint uHighest = (urgb >> 16) & 0xFF;

            return uHighest | (uHigher << 8) | (uLow << 16); //BGR
        }

        public uint GetStyle(bool bBold, bool bItalic, bool bUnderline, uint uBkColor, uint uTxColor)
        {
            // The text color is kept as a converted RGB value, but the background is replaced by
            // its fill index, or by 0xFFFFFFFF when no color is given.
            InternalStyle pStyle = new InternalStyle(bBold, bItalic, bUnderline, m_fillTable.GetFill(CorrectRGB(uBkColor)), CorrectRGB(uTxColor));
            int uIdx;
            if (m_stylesDict.TryGetValue(pStyle, out uIdx))
            {
                return (uint)uIdx;
            }

            uIdx = m_styles.Count;
            m_stylesDict.Add(pStyle, uIdx);
            m_styles.Add(pStyle);
            return (uint)uIdx;
        }
    }
    #endregion
}
