/*
 * Holds spreadsheet content in memory as plain objects: rows are lists of cells, and each cell
 * keeps a string value, a style index, a color and an optional list of allowed strings. A style
 * records bold, italic and underline flags plus text and background colors, and can turn its font
 * settings into Open XML font child elements. A row's merged flag is only stored and read back
 * here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Spreadsheet;

namespace OpenXmlHelper
{
    internal class InternalCell
    {
        private uint m_uStyle = 0;
        private uint m_uColor = 0;
        private string m_strValue;
        private bool m_HasValidator = false;
        /// <summary>
        /// Kept apart from the value: ValidValues returns this list only while the validator is on,
        /// and otherwise returns a one-item array with the current value.
        /// </summary>
        private string[] m_StringValidValues = null;
        
        public bool HasValidator
        {
            get { return m_HasValidator; }
        }

        public uint StyleIndex
        {
            get 
            { 
                return m_uStyle; 
            }
            set 
            { 
                m_uStyle = value; 
            }
        }

        public string Value
        {
            get { return m_strValue; }
            set { m_strValue = value; }
        }

        public string[] ValidValues
        {
            get { return (HasValidator ? m_StringValidValues : new string[] { m_strValue }); }
        }

        /// <summary>
        /// A null value is stored as an empty string, so Value and GetAt never return null for a
        /// cell built here.
        /// </summary>
        public InternalCell(string strVal, uint uStyle=0)
        {
            m_uStyle = uStyle;
            m_strValue = (strVal == null) ? "" : strVal;
        }

        public uint Color
        {
            get { return m_uColor; }
            set { m_uColor = value; }
        }

        /// <summary>
        /// Calling this with no arguments passes an empty array, which switches the validator off
        /// again.
        /// </summary>
        public void SetValidStringValues(params string[] strValidValues)
        {
            m_StringValidValues = strValidValues;
            m_HasValidator = (m_StringValidValues.Length > 0);
        }
    }
    internal class InternalRow
    {
        List<InternalCell> m_cells;
        private bool m_bMerged;

        public InternalRow()
        {
            m_cells = new List<InternalCell>();
            m_bMerged = false;
        }

        public List<InternalCell> Cells
        {
            get { return m_cells; }
        }

        /// <summary>
        /// Pads the list with empty, unstyled cells up to the index, then replaces the cell there.
        /// Example: with 2 cells, SetAt(4, ...) adds cells 2, 3 and 4, then overwrites 4.
        /// </summary>
        public void SetAt(int nCell, string strVal, uint uStyle)
        {
            while (m_cells.Count <= nCell)
            {
                m_cells.Add(new InternalCell("", 0));
            }

            m_cells[nCell] = new InternalCell(strVal, uStyle);
        }

        public bool IsMerged
        {
            get { return m_bMerged; }
        }

        public void Merge(bool bM = true)
        {
            m_bMerged = bM;
        }

        /// <summary>
        /// An index outside the list gives an empty string instead of throwing.
        /// </summary>
        internal string GetAt(int ncell)
        {
            if (ncell >= 0 && ncell < m_cells.Count)
            {
                return m_cells[ncell].Value;
            }
            return "";
        }
    }

    internal class InternalStyle
    {
        bool m_bBold;
        bool m_bItalic;
        bool m_bUnderline;
        /// <summary>
        /// 0xffffffff (uint.MaxValue) marks a color that is not set; GetFontProperties leaves such
        /// a text color out.
        /// </summary>
        uint m_uBkFill = 0xffffffff;
        uint m_uTxColor = 0xffffffff;

        public bool Bold { get { return m_bBold; } }
        public bool Italic { get { return m_bItalic; } }
        public bool Underline { get { return m_bUnderline; } }
        public uint Color { get { return m_uTxColor; } }
        public uint BkFill { get { return m_uBkFill; } }

        public InternalStyle()
        {

        }

        public InternalStyle(bool bBold, bool bItalic, bool bUnderline, uint uBkFill, uint uTxColor)
        {
            m_bBold = bBold;
            m_bItalic = bItalic;
            m_bUnderline = bUnderline;
            m_uBkFill = uBkFill;
            m_uTxColor = uTxColor;
        }

        /// <summary>
        /// X6 pads to at least six hex digits, e.g. 0xFF00 gives "00FF00".
        /// </summary>
        public static HexBinaryValue ToRgb(uint i)
        {
            return new HexBinaryValue(i.ToString("X6"));
        }

        /// <summary>
        /// The font size is always 10. The color is written as ARGB by putting FF in front, so
        /// 0xFF0000 becomes "FFFF0000". The background fill is not used here.
        /// </summary>
        public List<OpenXmlElement> GetFontProperties()
        {
            List<OpenXmlElement> result = new List<OpenXmlElement>();
            result.Add(new FontSize() { Val = 10 });
            if (m_bItalic)
            {
                result.Add(new Italic());
            }
            if (m_bBold)
            {
                result.Add(new Bold());
            }
            if (m_bUnderline)
            {
                result.Add(new Underline());
            }
            if(m_uTxColor!=uint.MaxValue){
                result.Add(new Color() { Rgb = "FF" + ToRgb(m_uTxColor).Value }); // Excel: ARGB, непрозрачный
            }

            return result;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is InternalStyle))
            {
                return false;
            }
            InternalStyle other = (InternalStyle)obj;
            return m_bBold == other.m_bBold
                && m_bItalic == other.m_bItalic
                && m_bUnderline == other.m_bUnderline
                && m_uTxColor == other.m_uTxColor
                && m_uBkFill == other.m_uBkFill;
        }

        /// <summary>
        /// Only the three flags feed the hash, so styles that differ only in their colors share a
        /// hash. Equal styles still get equal hashes, because Equals compares these flags too.
        /// </summary>
        public override int GetHashCode()
        {
            int i = 0;
            if (m_bBold)
                i |= 1;
            if (m_bItalic)
                i |= 2;
            if (m_bUnderline)
                i |= 4;

            return i;
        }
    }
}
