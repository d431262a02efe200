/*
 * Collects formatted cell text in memory while the caller moves a row and cell cursor, then writes
 * the collected entries into a Word table when saving. Connect must run first, because it stores
 * the template path, creates the entry buffer and resets the cursor. SaveAs chooses between two
 * paths: with a template it copies the file and fills the template's first table; without one it
 * builds a new bordered grid. Exceptions raised during saving are caught and their message is kept
 * for GetLastError. Images, splitting and merging are no-ops or are reported as unsupported.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Wordprocessing;

namespace OpenXmlHelper
{
    public partial class WordGenerator
    {
        /// <summary>
        /// The constructor is protected, so outside code gets an instance through this factory.
        /// </summary>
        public static WordGenerator CreateInstance()
        {
            return new WordGenerator();
        }

        /// <summary>
        /// Set when Connect rejects a missing template or when SaveAs catches an exception. Success
        /// never clears it.
        /// </summary>
        private string m_strErrMsg = "";
        protected WordGenerator() { }

        /// <summary>
        /// Set by Connect. A non-empty path selects the template save path and an empty path
        /// selects the free layout, so SaveAs depends on Connect having run.
        /// </summary>
        private string sDotx;
        /// <summary>
        /// Holds one entry per SetCurrentCellText call, in call order. Saving replays the entries
        /// in that order, so repeated text for the same cell becomes consecutive runs in one
        /// paragraph.
        /// </summary>
        private List<InTable> m_data = null;
        /// <summary>
        /// Zero-based table coordinates, already shifted from the caller's numbering by
        /// SetCurrentRow and SetCurrentCell.
        /// </summary>
        private int m_nCurrentRow = 0;
        private int m_nCurrentCell = 0;

        /// <summary>
        /// Only the template path is checked and stored. The other sizing and mode arguments are
        /// ignored, and nFirstReportLine is always set to 0. On a missing template it returns false
        /// before the buffer and cursor are reset.
        /// </summary>
        public bool Connect(bool bSilentMode, string pszFileDefault, bool bTemplateMode, string pszTemplate, uint nMaxColumns, uint nMaxRows, ref int nFirstReportLine)
        {
            sDotx = pszTemplate;
            if (sDotx.Length > 0)
            {
                if (!File.Exists(sDotx))
                {
                    m_strErrMsg = string.Format("Не найден файл шаблона \"{0}\".", pszTemplate);
                    return false;
                }
            }
            nFirstReportLine = 0;

            m_data = new List<InTable>();
            m_nCurrentRow = 0;
            m_nCurrentCell = 0;

            return true;
        }

        public void SetTemplateList(string pszName)
        {
            // do nothing
        }

        /// <summary>
        /// Shifts the row down by one: index_ 0 maps to table row 1, so row 0 is never filled. In
        /// template mode this leaves the template's first row as it is.
        /// </summary>
        public void SetCurrentRow(uint index_)
        {
            m_nCurrentRow = (int)index_ + 1;
        }

        /// <summary>
        /// Converts a one-based cell number to a zero-based index, so lCell 1 targets the first
        /// column.
        /// </summary>
        public bool SetCurrentCell(uint lCell)
        {
            m_nCurrentCell = (int)lCell - 1;
            return true;
        }

        public void MergeCurrentRow()
        {
            // do nothing
        }

        public bool SupportsImages()
        {
            return false;
        }

        public void InsertImage(string pszFileName)
        {
            // do nothing
        }

        /// <summary>
        /// Stores the cursor position as it is at call time. At save, a stored color of
        /// uint.MaxValue means no text color or no shading is applied.
        /// </summary>
        public void SetCurrentCellText(string pszText, bool bBoldt, bool bItalict, bool bUnderlinet, uint bkColor, uint txColor)
        {
            m_data.Add(new InTable
            {
                iRow = m_nCurrentRow
                ,
                iCell = m_nCurrentCell
                ,
                sText = pszText

                ,
                bBold = bBoldt
                ,
                bItalic = bItalict
                ,
                bUnderline = bUnderlinet

                ,
                uColor = InternalStylesTable.CorrectRGB(txColor)
                ,
                uBkColor = InternalStylesTable.CorrectRGB(bkColor)
             });
        }

        /// <summary>
        /// A fixed limit, independent of the template and of the text.
        /// </summary>
        public int GetCurrentCellMaxSymbols()
        {
            return 255;
        }

        public bool SupportsSplitting()
        {
            return false;
        }

        public bool Split(bool bTemplateMode, string pszTemplate, uint nMaxColumns, uint nMaxRows)
        {
            return false;
        }

        /// <summary>
        /// File.Copy without the overwrite flag throws if the target already exists. SaveAs turns
        /// that exception into a false result.
        /// </summary>
        private bool SaveAsTpl(string szFileName_)
        {
            File.Copy(sDotx, szFileName_); // берем готовую модель из файла и сохраняем в новый
            using (var doc = WordprocessingDocument.Open(szFileName_, true))
            {
                // Switches the package content type from template to document, so the copy opens
                // as an ordinary document.
                doc.ChangeDocumentType(WordprocessingDocumentType.Document);

                // Only the first table in the body is filled. A template without a table makes
                // First throw.
                Table table = doc.MainDocumentPart.Document.Body.Elements<Table>().First();

                TableRow row = table.Elements<TableRow>().First();
                // The table's width is taken from the template's first row, and entries are
                // checked against it.
                int nMaxColumns = row.Elements<TableCell>().Count();
                for (int i = 0; i < m_data.Count(); i++)
                {
                    // With 3 template columns, an entry with iCell 3 or more is skipped.
                    if (m_data[i].iCell >= nMaxColumns)
                    {
                        // отбрасываем - за пределами текущего шаблона
                        continue;
                    }

                    int nRows = table.Elements<TableRow>().Count();
                    // Appends blank rows until the target row exists. A 2-row template receiving
                    // iRow 4 gains rows 2, 3 and 4.
                    while (m_data[i].iRow >= nRows)
                    {
                        // добавляем новую строку
                        row = new TableRow();

                        for (int nColumn = 0; nColumn < nMaxColumns; nColumn++)
                        {
                            row.Append(new TableCell(new Paragraph(new Run(new Text("")))));
                        }
                        table.Append(row);
                        nRows++;
                    }

                    TableCell cell = table.Elements<TableRow>().ElementAt(m_data[i].iRow).Elements<TableCell>().ElementAt(m_data[i].iCell);
                    // The run goes after any existing content of the cell's first paragraph, so
                    // template text stays in front of it.
                    Paragraph pg = cell.Elements<Paragraph>().First();

                    Run run = new Run();

                    RunProperties runProp = new RunProperties();
                    if (m_data[i].bBold)
                    {
                        runProp.Append(new Bold());
                    }
                    if (m_data[i].bItalic)
                    {
                        runProp.Append(new Italic());
                    }
                    if (m_data[i].bUnderline)
                    {
                        Underline underline = new Underline { Val = UnderlineValues.Single };
                        runProp.Append(underline);
                    }
                    if (m_data[i].uColor != uint.MaxValue)
                    {
                        // Besides the explicit RGB value, this path also sets theme color Accent1
                        // with shade BF. The free layout sets only the RGB value.
                        runProp.Color = new Color { Val = InternalStyle.ToRgb(m_data[i].uColor), ThemeColor = ThemeColorValues.Accent1, ThemeShade = "BF" };
                    }
                    if (m_data[i].uBkColor != uint.MaxValue)
                    {
                        // Assigning new cell properties replaces the cell's whole property set, so
                        // any width or borders that a template cell had are lost.
                        TableCellProperties tableCellProperties = new TableCellProperties(new TableCellWidth { Type = TableWidthUnitValues.Auto });
                        Shading shading = new Shading()
                        {
                            Fill = InternalStyle.ToRgb(m_data[i].uBkColor),
                            Val = ShadingPatternValues.Clear
                        };
                        tableCellProperties.Append(shading);

                        cell.TableCellProperties = tableCellProperties;
                    }

                    run.Append(new Text(m_data[i].sText));
                    run.RunProperties = runProp;

                    pg.Append(run);
                }

                doc.MainDocumentPart.Document.Save();
            }
            return true;
        }

        private bool SaveAsFree(string szFileName_)
        {
            // There is no explicit Save call here: the package is written when the using block
            // disposes it.
            using (var doc = WordprocessingDocument.Create(szFileName_, WordprocessingDocumentType.Document))
            {
                MainDocumentPart mainPart = doc.AddMainDocumentPart();
                mainPart.Document = new Document();
                Body body = mainPart.Document.AppendChild(new Body());

                // Single borders on the outer edges and on the inner lines make the grid visible
                // without a template.
                TableBorders tableBorders = new TableBorders()
                {
                    TopBorder = new TopBorder
                    {
                        Val = new EnumValue<BorderValues>(BorderValues.Single)
                    },
                    BottomBorder = new BottomBorder
                    {
                        Val = new EnumValue<BorderValues>(BorderValues.Single)
                    },
                    LeftBorder = new LeftBorder
                    {
                        Val = new EnumValue<BorderValues>(BorderValues.Single)
                    },
                    RightBorder = new RightBorder
                    {
                        Val = new EnumValue<BorderValues>(BorderValues.Single)
                    },
                    InsideHorizontalBorder = new InsideHorizontalBorder
                    {
                        Val = BorderValues.Single
                    },
                    InsideVerticalBorder = new InsideVerticalBorder
                    {
                        Val = BorderValues.Single
                    },
                };

                TableProperties OTableProperties = new TableProperties();
                OTableProperties.AppendChild(tableBorders);

                Table table = new Table();
                table.AppendChild<TableProperties>(OTableProperties);

                // With an empty buffer both stay 0, which still produces a table with one empty
                // cell.
                int nMaxRow = 0;
                int nMaxCell = 0;

                for (int i = 0; i < m_data.Count(); i++)
                {
                    if (nMaxRow < m_data[i].iRow) { nMaxRow = m_data[i].iRow; }
                    if (nMaxCell < m_data[i].iCell) { nMaxCell = m_data[i].iCell; }
                }

                // Both bounds are inclusive. Entries at (1,0) and (2,3) give 3 rows of 4 cells,
                // and row 0 stays empty because of the shift in SetCurrentRow.
                for (int i = 0; i <= nMaxRow; i++)
                {
                    TableRow row = new TableRow();
                    for (int j = 0; j <= nMaxCell; j++)
                    {
                        row.Append(new TableCell(new Paragraph(new Run(new Text("")))));
                    }
                    table.Append(row);
                }
                body.Append(table);

                table = body.Elements<Table>().First();

                for (int i = 0; i < m_data.Count(); i++)
                {
                    // The grid is sized to the largest indices, so every entry finds its cell
                    // without a bounds check.
                    TableCell cell = table.Elements<TableRow>().ElementAt(m_data[i].iRow).Elements<TableCell>().ElementAt(m_data[i].iCell);
                    Paragraph pg = cell.Elements<Paragraph>().First();

                    Run run = new Run();

                    RunProperties runProp = new RunProperties();
                    if (m_data[i].bBold)
                    {
                        runProp.Append(new Bold());
                    }
                    if (m_data[i].bItalic)
                    {
                        runProp.Append(new Italic());
                    }
                    if (m_data[i].bUnderline)
                    {
                        Underline underline = new Underline { Val = UnderlineValues.Single };
                        runProp.Append(underline);
                    }
                    if (m_data[i].uColor != uint.MaxValue)
                    {
                        runProp.Color = new Color { Val = InternalStyle.ToRgb(m_data[i].uColor) };
                    }
                    if (m_data[i].uBkColor != uint.MaxValue)
                    {
                        TableCellProperties tableCellProperties = new TableCellProperties(new TableCellWidth { Type = TableWidthUnitValues.Auto });
                        Shading shading = new Shading()
                        {
                            Fill = InternalStyle.ToRgb(m_data[i].uBkColor),
                            Val = ShadingPatternValues.Clear
                        };
                        tableCellProperties.Append(shading);

                        cell.TableCellProperties = tableCellProperties;
                    }

                    run.Append(new Text(m_data[i].sText));
                    run.RunProperties = runProp;

                    pg.Append(run);
                }
            }
            return true;
        }

        /// <summary>
        /// Any exception from either path is stored as the error message instead of being thrown to
        /// the caller.
        /// </summary>
        public bool SaveAs(string szFileName_)
        {
            try
            {
                if (sDotx.Length > 0)
                {
                    return SaveAsTpl(szFileName_);
                }
                return SaveAsFree(szFileName_);
            }
            catch (Exception e)
            {
                m_strErrMsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Builds a spreadsheet cell from a value and a data type, with style index 0 unless one is
        /// given.
        /// </summary>
        private DocumentFormat.OpenXml.Spreadsheet.Cell ConstructCell(string value, DocumentFormat.OpenXml.Spreadsheet.CellValues dataType, uint styleIndex = 0)
        {
            return new DocumentFormat.OpenXml.Spreadsheet.Cell()
            {
                CellValue = new DocumentFormat.OpenXml.Spreadsheet.CellValue(value)
                ,
                DataType = new EnumValue<DocumentFormat.OpenXml.Spreadsheet.CellValues>(dataType)
                ,
                StyleIndex = styleIndex
            };
        }

        /// <summary>
        /// May still return a message from an earlier failure even after a later success.
        /// </summary>
        public string GetLastError()
        {
            return m_strErrMsg;
        }
    }
}
