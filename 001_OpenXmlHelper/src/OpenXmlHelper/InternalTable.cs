/*
 * Keeps a grid of text cells in memory, with one InternalRow per row, together with the style
 * table that turns each cell's font and color options into a style index. SetAt adds rows as
 * needed, gets the style index from InternalStylesTable, and passes the text and that index to the
 * row. GetAt reads a value back and returns an empty string when the row is out of range. The size
 * queries scan every row, because rows may hold different numbers of cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OpenXmlHelper
{
    #region InternalTable: Storage for a table that we can write afterward
    internal class InternalTable
    {
        private InternalStylesTable m_styles;

        private List<InternalRow> m_rows;
        
        #region Constructor
        public InternalTable()
        {
            m_rows = new List<InternalRow>();
            m_styles = new InternalStylesTable();
        }
        #endregion

        public List<InternalRow> Rows
        {
            get { return m_rows; }
        }

        /// <summary>
        /// Adds empty rows up to nRow, so asking for row 5 of a 2-row table adds rows 2 through 5
        /// and returns the last one; a negative nRow skips the loop and makes the list indexer
        /// throw.
        /// </summary>
        public InternalRow GetRowAt(int nRow)
        {
            while (m_rows.Count <= nRow)
            {
                m_rows.Add(new InternalRow());
            }

            return m_rows[nRow];
        }

        //stores a text in the table model. Not in the Excel table yet.
        public void SetAt(int nRow, int nCell, string strVal, bool bBold = false, bool bItalic = false, bool bUnderline = false, uint uBkColor = uint.MaxValue, uint uTxColor = uint.MaxValue) //-1 for default font on the cell
        {
            while(m_rows.Count<=nRow)
            {
                m_rows.Add(new InternalRow());
            }
            InternalRow pRow = m_rows[nRow];
            // The style lookup runs on every write, so a font or color combination is added to the
            // style table the first time it is used.
            pRow.SetAt(nCell, strVal, GetStyle(bBold, bItalic, bUnderline, uBkColor, uTxColor));
        }
       
        private uint GetStyle(bool bBold, bool bItalic, bool bUnderline, uint uBkColor, uint uTxColor)
        {
            return m_styles.GetStyle(bBold, bItalic, bUnderline, uBkColor, uTxColor);
        }

        #region Table-related functions
        public int RowCount
        {
            get { return m_rows.Count; }
        }
        /// <summary>
        /// Gives the cell count of the widest row, or zero when there are no rows.
        /// </summary>
        public int ColumnCount
        {
            get
            {
                int nBiggestColumnCount = 0;
                foreach (OpenXmlHelper.InternalRow pRow in m_rows)
                {
                    if (nBiggestColumnCount < pRow.Cells.Count) nBiggestColumnCount = pRow.Cells.Count;
                }
                return nBiggestColumnCount;
            }
        }

        public InternalStylesTable Styles
        {
            get { return m_styles; }
        }

        public string GetAt(int nrow, int ncell)
        {
            if (nrow < 0 || nrow >= m_rows.Count) return "";
            return m_rows[nrow].GetAt(ncell);
        }

        /// <summary>
        /// Returns false when there are no rows or when every row has zero cells, so three empty
        /// rows give nrows 3, ncells 0 and false.
        /// </summary>
        public bool GetTableSize(out int nrows, out int ncells)
        {
            nrows = m_rows.Count;
            ncells = 0;
            foreach (OpenXmlHelper.InternalRow pRow in m_rows)
            {
                if (ncells < pRow.Cells.Count) ncells = pRow.Cells.Count;
            }
            return nrows>0 && ncells>0;
        }
        #endregion
    };
    #endregion
}
