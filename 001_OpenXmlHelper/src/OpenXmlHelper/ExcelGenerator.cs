/*
 * Builds an Excel workbook from an in-memory table of strings, and can also read one back. A
 * caller first calls Connect, which stores the template path and starts an empty InternalTable.
 * SetCurrentRow, SetCurrentCell and the text, merge and list methods then fill that table at the
 * cursor. SaveAs writes the table either into a copy of the template below its last used row
 * (SaveAsTpl) or into a new file streamed with OpenXmlWriter (SaveAsFree). OpenTable replaces the
 * table with the first sheet of an existing file, which GetTableSize and GetCellValueAt then
 * expose. Failures come back as false, with the message kept for GetLastError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Spreadsheet;

namespace OpenXmlHelper
{
    /// <summary>
    /// Holds one table and two cursors between calls; instances come only from CreateInstance
    /// because the constructor is protected.
    /// </summary>
    public class ExcelGenerator
    {
        /// <summary>
        /// Message of the last failure from Connect, SaveAs, SaveAsFree or OpenTable. Nothing
        /// resets it on success, so GetLastError is meaningful only right after a false return.
        /// </summary>
        private string m_strErrMsg = "";
        protected ExcelGenerator() { }
        public static ExcelGenerator CreateInstance()
        {
            return new ExcelGenerator();
        }
        /// <summary>
        /// Template path given to Connect. A non-empty value makes SaveAs copy the template, and an
        /// empty one makes it build a workbook from scratch. SaveAs reads its Length, so Connect
        /// must run before any save.
        /// </summary>
        private string sXltm = null;
        
        /// <summary>
        /// Cell data filled by the Set methods and by OpenTable. It is null until Connect or
        /// OpenTable creates it, which is why GetTableSize and GetCellValueAt check it.
        /// </summary>
        private InternalTable m_data = null;
        /// <summary>
        /// Cursor row, passed to the table exactly as SetCurrentRow received it.
        /// </summary>
        private int m_nCurrentRow = 0;
        /// <summary>
        /// Cursor column, zero-based: SetCurrentCell stores the one-based column minus one.
        /// </summary>
        private int m_nCurrentCell = 0;
        /// <summary>
        /// Only the template path is checked here: when it is non-empty the file must exist,
        /// otherwise false is returned with a message. On success it sets nFirstReportLine to 0,
        /// starts an empty table and moves both cursors to 0, discarding any data from an earlier
        /// Connect or OpenTable.
        /// </summary>
        public bool Connect(bool bSilentMode,
            string pszFileDefault,
            bool bTemplateMode,
            string pszTemplate,
            uint nMaxColumns,
            uint nMaxRows, ref int nFirstReportLine)
        {
            sXltm = pszTemplate;
            if (sXltm.Length > 0)
            {
                if (!System.IO.File.Exists(sXltm))
                {
                    m_strErrMsg = string.Format("Не найден файл шаблона \"{0}\".", pszTemplate);
                    return false;
                }
            }
            nFirstReportLine = 0;
            m_data = new InternalTable();
            m_nCurrentRow = 0;
            m_nCurrentCell = 0;
            return true;
        }

        public void SetTemplateList(string pszName)
        { }

        public void SetCurrentRow(uint lrow)
        {
            // The row is stored unchanged, unlike the column in SetCurrentCell.
            m_nCurrentRow = (int)lrow;
        }
        
        /// <summary>
        /// Writes consecutive values into one row, starting at one-based column lCell, with no
        /// styling. Example: row 3, lCell 2 and values "a","b" set zero-based columns 1 and 2 (B
        /// and C), with c - lCell picking each value. The cursor is left on the last cell written.
        /// </summary>
        public void SetCellsText(uint lrow, uint lCell, params string[] strValues)
        {
            SetCurrentRow(lrow);
            for (uint c = lCell; c < lCell + strValues.Length; ++c)
            {
                SetCurrentCell(c);
                SetCurrentCellText(strValues[c - lCell], false, false, false);
            }
        }
        
        /// <summary>
        /// Converts a one-based column to the zero-based cursor: 1 becomes 0.
        /// </summary>
        public bool SetCurrentCell(uint lCell)
        {
            m_nCurrentCell = (int)lCell;
            --m_nCurrentCell;
            return true;
        }

        /// <summary>
        /// Only flags the row in the table. SaveAsTpl and SaveAsFree later turn the flag into a
        /// merge from column A across all table columns.
        /// </summary>
        public void MergeCurrentRow()
        {
            m_data.GetRowAt(m_nCurrentRow).Merge(true);
        }

        public bool SupportsImages()
        {
            return false;
        }

        public void InsertImage(string pszFileName)
        { }

        /// <summary>
        /// Adds a drop-down list check over the range innerText to the worksheet. If that exact
        /// range already has a check, it is left as it is, so the first list set for a column wins.
        /// The list is written as one quoted, comma-separated formula; for the values a and b,
        /// Formula1 becomes "a,b" in quotes. Count is kept equal to the number of checks.
        /// </summary>
        public static void CreateValidator(Worksheet ws, String innerText, params String[] validValues)
        {
            DataValidations dataValidations1 = ws.GetFirstChild<DataValidations>();
            if (dataValidations1 != null && dataValidations1.Elements<DataValidation>().Any(dv => dv.SequenceOfReferences.InnerText == innerText))
            {
                return; // проверка колонки уже есть: проверки листа не должны перекрываться
            }
            DataValidation ltsValidation = new DataValidation()
            {
                Type = DataValidationValues.List,
                AllowBlank = true,
                SequenceOfReferences = new ListValue<StringValue>() { InnerText = innerText } 
            };
            Formula1 formula1 = new Formula1();
            formula1.Text = "\"" + string.Join(",", validValues) + "\"";
            ltsValidation.Append(formula1);
            if (dataValidations1!=null)
            {
                // append new dv to existing set and reset count
                dataValidations1.Count = dataValidations1.Count + 1;
                dataValidations1.Append(ltsValidation);
            }
            else
            {
                // add dvs to ws
                var dvs = new DataValidations(ltsValidation);
                dvs.Count = 1;
                ws.AddChild(dvs); // на своё место по схеме, а не в конец листа
            }
        }


        /// <summary>
        /// Stores the allowed values on the current cell. At save time they become a list check for
        /// that whole column from row 2 down, not just for this cell.
        /// </summary>
        public void SetCurrentCellValidTextValues(params string[] validValues)
        {
            m_data.GetRowAt(m_nCurrentRow).Cells[m_nCurrentCell].SetValidStringValues(validValues);
        }
        
        /// <summary>
        /// The styling flags and colors go to the table together with the text. uint.MaxValue is
        /// the default for both colors; it is the same value that GenerateStylesheet reads in
        /// BkFill as "no fill".
        /// </summary>
        public void SetCurrentCellText(string szText_,
            bool bBold, bool bItalic, bool bUnderline, uint uBkColor = uint.MaxValue, uint uTxColor = uint.MaxValue)
        {
            m_data.SetAt(m_nCurrentRow, m_nCurrentCell, szText_, bBold, bItalic, bUnderline, uBkColor, uTxColor);
        }
        
        public int GetCurrentCellMaxSymbols()
        {
            // A fixed limit reported to callers; ConstructCell itself only shortens text above
            // 32767 characters.
            return 255;
        }

        public bool SupportsSplitting()
        {
            return false;
        }

        public bool Split(bool bTemplateMode, string pszTemplate, uint nMaxColumns, uint nMaxRows)
        {return false;}
        // CreateSpreadsheet method begin
        private CellValues GetValueType(string value)
        {
            // Only whole numbers in int range become numeric cells. A leading zero keeps the text
            // as a string, so "007" and even "0" stay text. By contrast "-5" is a number, while
            // "1.5" and "3000000000" are strings.
            int intVal;
            if (int.TryParse(value, out intVal))
            {
                if (value.StartsWith("0"))
                {
                    return CellValues.String;
                }
                else
                {
                    return CellValues.Number;
                }
            }
            return CellValues.String;
        }
        /// <summary>
        /// Returns the zero-based position of text in the shared string table, comparing item by
        /// item. When there is no match it appends a new item at the end; the new item's index
        /// equals the count of earlier items. The part is saved after each append.
        /// </summary>
        private static int InsertSharedStringItem(string text, SharedStringTablePart sharedStringTablePart)
        {
            // If the part does not contain a SharedStringTable, create one.
            if (sharedStringTablePart.SharedStringTable == null)
            {
                sharedStringTablePart.SharedStringTable = new SharedStringTable();
            }
            int i = 0;

            // Iterate through all the items in the SharedStringTable. If the text already exists, return its index.
            foreach (SharedStringItem item in sharedStringTablePart.SharedStringTable.Elements<SharedStringItem>())
            {
                if (item.InnerText == text)
                {
                    return i;
                }
                i++;
            }

            // The text does not exist in the part. Create the SharedStringItem and return its index.
            sharedStringTablePart.SharedStringTable.AppendChild(new SharedStringItem(new Text(text)));
            sharedStringTablePart.SharedStringTable.Save();

            return i;
        }
        /// <summary>
        /// Builds a detached cell whose value is stored inline, with the style taken from
        /// cellformat. Text longer than 32767 characters, the Excel cell limit, is replaced by a
        /// notice followed by its first 32000 characters.
        /// </summary>
        private Cell ConstructCell(string value, CellFormatEx cellformat, WorkbookPart workbookPart)
        {
            if (value.Length > Int16.MaxValue)
            {
                value = "Очень длинная строка. Редактирование невозможно. " + value.Substring(0, 32000);
            }
            CellValues dataType = GetValueType(value);
            if (dataType == CellValues.Number || dataType == CellValues.String)
            {
                return new Cell()
                {
                    DataType = new EnumValue<CellValues>(dataType),
                    CellValue = new CellValue(value),
                    StyleIndex = cellformat.uStyleIndex
                };
            }
            else if (dataType == CellValues.SharedString)
            {
                // A shared string goes through the workbook's single shared string part, created
                // on first use, and the cell stores the item's index.
                SharedStringTablePart shareStringPart;
                if (workbookPart.GetPartsOfType<SharedStringTablePart>().Any())
                {
                    shareStringPart = workbookPart.GetPartsOfType<SharedStringTablePart>().First();
                }
                else
                {
                    shareStringPart = workbookPart.AddNewPart<SharedStringTablePart>();
                    shareStringPart.SharedStringTable = new SharedStringTable();
                }
                int index = InsertSharedStringItem(value, shareStringPart);
                return new Cell()
                {
                    DataType = new EnumValue<CellValues>(dataType),
                    CellValue = new CellValue(index.ToString()),
                    StyleIndex = cellformat.uStyleIndex
                };
            }
            else
            {
                throw (new Exception("Unknown CellType in ConstructCell"));
            }
        }
        /// <summary>
        /// Builds the stylesheet for SaveAsFree from the table's style list. Font i belongs to
        /// style i, and cell format i+1 uses that font with the thin border, leaving format 0 as
        /// the default. This offset is why SaveAsFree writes s = StyleIndex + 1.
        /// </summary>
        private Stylesheet GenerateStylesheet()
        {
            List<InternalStyle> lstStyle = m_data.Styles.Styles;

            //Fonts
            Font[] fonts = new Font[lstStyle.Count];
            for (int i = 0; i < lstStyle.Count; ++i)
            {
                fonts[i] = new Font(lstStyle[i].GetFontProperties());
            }

            Fonts fts = new Fonts(fonts);

            //Fill - it is very important to have these nodes at all time, even if you do not use them...
            Fills fills = new Fills();
            // Fill positions 0 and 1 are reserved by the spreadsheet format for none and gray125.
            // Custom fills therefore start at 2: a fixed grey at 2, then one solid fill per
            // collected color from 3 onward.
            fills.Append(new Fill(new PatternFill { PatternType = PatternValues.None })); //Not allowed
            fills.Append(new Fill(new PatternFill { PatternType = PatternValues.Gray125 })); //Not allowed
            fills.Append(new Fill(new PatternFill(new ForegroundColor { Rgb = "66666666" })));
            foreach (uint fill in m_data.Styles.Fills.Fills)
            {
                // Each color is made opaque by putting the FF alpha byte in front of the RGB text
                // from ToRgb.
                fills.Append(new Fill(new PatternFill(new ForegroundColor { Rgb = "FF" + InternalStyle.ToRgb(fill).Value }) { PatternType = PatternValues.Solid })); // ARGB
            }
            //Borders
            Borders borders = new Borders(
                new Border(), //Index 0 is default (no borders)
                new Border(                //Index 1 is black thin border
                  new LeftBorder(
                    new Color() { Auto = true }
                  )
                  { Style = BorderStyleValues.Thin },
                  new RightBorder(
                    new Color() { Auto = true }
                  )
                  { Style = BorderStyleValues.Thin },
                  new TopBorder(
                    new Color() { Auto = true }
                  )
                  { Style = BorderStyleValues.Thin },
                  new BottomBorder(
                    new Color() { Auto = true }
                  )
                  { Style = BorderStyleValues.Thin },
                  new DiagonalBorder()
                ));

            // One extra slot, because format 0 stays an empty default.
            CellFormat[] formats = new CellFormat[lstStyle.Count + 1];
            formats[0] = new CellFormat();
            for (int i = 0; i < lstStyle.Count; ++i)
            {
                bool bSetFill = false;
                UInt32 uFill = 0;
                // uint.MaxValue in BkFill means the style has no background; such formats keep
                // fill 0 and do not apply it. Any other value is used directly as the fill
                // position.
                if (lstStyle[i].BkFill != uint.MaxValue)
                {
                    bSetFill = true;
                    uFill = lstStyle[i].BkFill;
                }
                formats[i + 1] = new CellFormat()
                {
                    FontId = UInt32Value.FromUInt32((UInt32)i),
                    BorderId = 1,
                    ApplyBorder = true,

                    FillId = UInt32Value.FromUInt32(uFill),
                    ApplyFill = bSetFill,

                };
            }
            CellFormats formatList = new CellFormats(formats);

            return new Stylesheet(fts, fills, borders, formatList);
        }

        public bool SaveAs(string szFileName_)
        {
            try
            {
                // Exceptions from either writer end in the catch below. SaveAsTpl throws straight
                // through to it, while SaveAsFree also catches on its own.
                if (sXltm.Length > 0)
                {
                    return SaveAsTpl(szFileName_);
                }
                else
                {
                    return SaveAsFree(szFileName_);
                }
            }
            catch (Exception ex)
            {
                m_strErrMsg = ex.Message;
                return false;
            }
        }

        public bool GetTableSize(ref int rows, ref int cols)
        {
            // Returns false and leaves rows and cols untouched while no table exists; otherwise
            // the table reports its size.
            if (m_data == null) return false;

            return m_data.GetTableSize(out rows, out cols);
        }
        public string GetCellValueAt(int nrow, int ncell)
        {
            // Returns an empty string while no table exists.
            if (m_data == null) return "";
            return m_data.GetAt(nrow, ncell);
        }
        /// <summary>
        /// Replaces the table with the text of the first sheet listed in the workbook. Each value
        /// is placed by its cell reference, so gaps in the file stay gaps in the table. Shared
        /// string cells are turned back into their text, and other cells keep their raw stored
        /// text. Any error returns false with its message; if it happens while reading, the new
        /// table keeps the rows read so far.
        /// </summary>
        public bool OpenTable(string fileName)
        {
            try
            {
                using (SpreadsheetDocument myDoc = SpreadsheetDocument.Open(fileName, false))
                {
                    WorkbookPart workbookPart = myDoc.WorkbookPart;
                    WorksheetPart worksheetPart = workbookPart.WorksheetParts.First();
                    Sheet sheet = workbookPart.Workbook.Descendants<Sheet>().First();

                    SheetData sd = worksheetPart.Worksheet.GetFirstChild<SheetData>();
                    WorksheetPart wsPart = (WorksheetPart)(workbookPart.GetPartById(sheet.Id));
                    int nRow = -1;
                    m_data = new InternalTable();
                    foreach (Row r in wsPart.Worksheet.Descendants<Row>())
                    {
                        // A row without RowIndex follows the previous one. A row with RowIndex is
                        // placed there, converted to zero-based, so file row 5 becomes table row
                        // 4.
                        ++nRow;
                        if (r.RowIndex != null)
                        {
                            nRow = (int)r.RowIndex.Value - 1; // пустые строки в файле пропущены
                        }
                        int nCell = -1;
                        foreach (Cell c in r.Descendants<Cell>())
                        {
                            // Cells follow the same rule: the letters of the reference give the
                            // zero-based column, so C5 is column 2 via GetColumnNumber.
                            ++nCell;
                            if (c.CellReference != null)
                            {
                                nCell = GetColumnNumber(new string(c.CellReference.Value.TakeWhile(char.IsLetter).ToArray())); // пустые ячейки пропущены
                            }
                            string text = c.InnerText;
                                                                   
                            if (c.DataType != null && c.DataType.Value == CellValues.SharedString)
                            {
                                SharedStringTablePart shareStringPart = workbookPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();
                                if (shareStringPart != null)
                                {
                                    // The stored text of a shared string cell is its index into
                                    // the shared string table.
                                    text = shareStringPart.SharedStringTable.ElementAt(int.Parse(text)).InnerText;
                                }
                            }
                            m_data.SetAt(nRow, nCell, text);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_strErrMsg = ex.Message;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Splits a reference at the first character that is not above '9', so the leading letters
        /// are skipped and the digits become nrow; B12 gives 12.
        /// </summary>
        private static void GetCellIndex(string strCellRef, out int nrow, out int ncol)
        {
            nrow = 0;
            ncol = 0;

            int i = 0;
            for (; i < strCellRef.Length && strCellRef[i] > '9'; ++i);
            string strCol = strCellRef.Substring(0, i);
            string strRow = strCellRef.Substring(i);
            nrow = Convert.ToInt32(strRow);
        }
        /// <summary>
        /// Copies the template over fileName and fills its first worksheet from the first empty row
        /// downward. Column count and cell styles come from the template: data columns past the
        /// last used template column are dropped. Styles are read from a formatted-but-empty
        /// template row at the start position. Exceptions are not caught here; SaveAs reports them.
        /// </summary>
        public bool SaveAsTpl(string fileName)
        {
            // Copy excel-template
            File.Copy(sXltm, fileName, true);
            using (SpreadsheetDocument myDoc = SpreadsheetDocument.
              Open(fileName, true))
            {
                // The copy still carries the template's document type; this turns it into an
                // ordinary workbook.
                myDoc.ChangeDocumentType(SpreadsheetDocumentType.Workbook);

                WorkbookPart workbookPart = myDoc.WorkbookPart;
                WorksheetPart worksheetPart = workbookPart.WorksheetParts.First();
                Sheet sheet = workbookPart.Workbook.Descendants<Sheet>().First();

                SheetData sd = worksheetPart.Worksheet.GetFirstChild<SheetData>();

                //Первая пустая строка в Excel
                int curRow = GetVoidRow(workbookPart, sheet.Name);
                
                // Кол-во колонок в Excel (перед пропуском 26 колонок)
                int countCol = GetCountRow(workbookPart, sheet.Name, curRow);

                //Default. Вернет кол-во колонок с данными считанных из Excel, если их меньше, чем кол-во колонок в массиве данных.
                int countColExcelAndData = (countCol == 0) || (m_data.ColumnCount < (countCol + 1)) ? m_data.ColumnCount : (countCol + 1);

                // One format slot per written column. countColExcelAndData is the template's width
                // (countCol + 1), unless countCol is 0 (nothing found, or only column A) or the
                // data is narrower; in those cases the data width is used. A template using A..E
                // (countCol 4) with 7 data columns gives 5.
                CellFormatEx[] cellFormatsEx = new CellFormatEx[countColExcelAndData];
                for (int j = 0; j < countColExcelAndData; j++)
                {
                    cellFormatsEx[j] = new CellFormatEx();
                }

                // Если колонки сохраняются, то узнаем Формат
                if (sd.Elements<Row>().Where(r => r.RowIndex == curRow).Count() != 0)
                {
                    // Если "Вставили данные" в Excel"
                    Row currentTplRow = sd.Elements<Row>().Where(r => r.RowIndex == curRow).First();

                    // Styles are taken from the template row's cells by position, not by
                    // reference. If the row's first cell is in column C, it still styles column A.
                    int k = 0;
                    foreach (Cell cell in currentTplRow.Elements<Cell>())
                    {
                        if (k >= countColExcelAndData)
                        {
                            break;
                        }

                        cellFormatsEx[k++].Set(cell.StyleIndex);
                    }
                }
                
                // Table rows go to curRow, curRow + 1 and so on. A template row already at that
                // number is emptied and refilled; otherwise a new row is inserted.
                for (int i = 0; i < m_data.RowCount; ++i)
                {
                    List<Cell> cellList = new List<Cell>();
                    int nCell = 0;
                    foreach (InternalCell ic in m_data.GetRowAt(i).Cells)
                    {
                        // Stops after column index countCol, keeping output inside the template's
                        // used width; a countCol of 0 sets no limit.
                        if (countCol < nCell && countCol != 0)
                        {
                            break;
                        }

                        if (ic.HasValidator)
                        {
                            // The column check runs from row 2 to 1048576, the last sheet row, so
                            // row 1 is left without it.
                            CreateValidator(worksheetPart.Worksheet, GetColumnId((uint)nCell) + "2:" + GetColumnId((uint)nCell) + "1048576", ic.ValidValues);
                        }
                        // cellFormatsEx[nCell] carries the style copied from the template row, or
                        // a default CellFormatEx when none was read.
                        Cell cell = ConstructCell(ic.Value, cellFormatsEx[nCell], workbookPart);
                        cell.CellReference = GetColumnId((uint)nCell++) + curRow; // по ссылке ячейку находят ExcelUpdater и следующий шаблон
                        cellList.Add(cell);
                    }
                    // Если колонки сохраняется, то запишем старую строку
                    if (sd.Elements<Row>().Where(r => r.RowIndex == curRow).Count() != 0)
                    {
                        // Если "Вставили данные" в Excel"
                        Row currentTplRow = sd.Elements<Row>().Where(r => r.RowIndex == curRow).First();

                        // The template row's own cells are dropped; the new cells carry the styles
                        // read from the first start row through cellFormatsEx.
                        currentTplRow.RemoveAllChildren<Cell>();
                        currentTplRow.Append(cellList);
                    }
                    else // Если "Вставили данные" в конец Excel
                    {
                        Row row = new Row() { RowIndex = (UInt32)curRow };
                        row.Append(cellList);
                        sd.InsertBefore(row, sd.Elements<Row>().FirstOrDefault(r => r.RowIndex > curRow)); // перед строками шаблона ниже, иначе в конец
                    }
                    if (m_data.GetRowAt(i).IsMerged)
                    {
                        // The merge spans column A to the table's last column on this sheet row.
                        MergeRow(worksheetPart.Worksheet, curRow, m_data.ColumnCount);
                    }
                    curRow++;
                }
                // Saves the worksheet part; the package itself is written when the using block
                // disposes the document.
                worksheetPart.Worksheet.Save();
            }
            return true;
        }

       /// <summary>
       /// Converts a zero-based index to column letters: 0 is A and 25 is Z. For 26, the first pass
       /// gives A, then n becomes 1 and is decremented to 0, and the second pass gives another A,
       /// making AA. The decrement makes higher digits start at A, with no zero digit.
       /// </summary>
       public static string GetExcelColumnId(int n)
       {
           // n -> index starting at 0
           // c -> base/radix of numbering system
           // i -> ascii offset character based upon n and base/radix
           int c = (26);
           int i = 65; // letter 'A'
           String res = "";
           do
           {
               res = Convert.ToChar(n % c + i).ToString() + res;
               n = n / c;
               n--;
           } while (n >= 0);
           return res;
       }
        /// <summary>
        /// Returns the zero-based index of the last column holding any value in rows 1 to rowTo - 1
        /// (just row 1 when rowTo is 1). The scan starts at A and stops after 26 empty columns in a
        /// row or past index 4096. Example: values in A1 and E3 with rowTo 5 give 4. The result is
        /// 0 both when nothing is found and when only column A is used. Each probe is a full
        /// GetCellValue search.
        /// </summary>
        public int GetCountRow(WorkbookPart workbookPart, string sheetName, int rowTo)
        {
            int countCol = 0;
            int colVoid = 0;
            if (rowTo > 1)
            {
                rowTo -= 1;
            }

            // Кол-во колонок в Excel (перед пропуском 26 колонок)
            for (int startCol = 0; startCol <= 4096; ++startCol)
            {
                string column = GetExcelColumnId(startCol);

                string cellValue = null;

                // "кол-во строк - шаг"
                for (int step = 1; step <= rowTo; ++step)
                {
                    string range = column + step;

                    cellValue = GetCellValue(workbookPart, sheetName, range);

                    if (cellValue != null)
                    {
                        break;
                    }
                }

                if (cellValue != null)
                {
                    countCol = startCol;
                    colVoid = 0;
                }
                else
                {
                    ++colVoid;
                }

                if (colVoid > 25)
                {
                    break;
                }
            }
            return countCol;
        }

        /// <summary>
        /// Returns the one-based number of the first row, counting from 1, whose columns A to Z all
        /// lack a value according to GetCellValue. Cells that only carry a format count as empty.
        /// colVoid is never reset inside a row, so at most 26 columns are probed per row, and
        /// values past Z do not make a row used.
        /// </summary>
        public int GetVoidRow(WorkbookPart workbookPart, string sheetName)
        {
            // Поиск первой пустой строки
            bool noVoidRow = false;
            int enterRow = 1;
            
            while (!noVoidRow)
            {
                bool noVoidCol = true;
                int colVoid = 0;

                for (int startCol = 0; startCol <= 4096; ++startCol) // Макс. поиск строки
                {
                    string range = GetExcelColumnId(startCol);
                    
                    range += enterRow;

                    if (GetCellValue(workbookPart, sheetName, range) != null)
                    {
                        noVoidCol = false;
                        break;
                    }

                    ++colVoid;
                    if (colVoid > 25)
                    {
                        break;
                    }
                }

                if (!noVoidCol)
                {
                    ++enterRow;
                }
                else
                {
                    noVoidRow = true;
                }
            }

            return enterRow;
        }

        /// <summary>
        /// Returns the text of one cell on the named sheet, or null when the cell is absent or has
        /// no text. An unknown sheet name throws ArgumentException. Shared string cells return the
        /// table entry, or null when the workbook has no shared string part. Each call walks all
        /// cells of the worksheet.
        /// </summary>
        public static string GetCellValue(WorkbookPart workbookPart, string sheetName, string addressName)
        {
            string value = "";

            // Retrieve a reference to the sheet
            var theSheet = workbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name == sheetName).FirstOrDefault();

            // Throw an exception if the sheet doesn't exist
            if (theSheet == null)
            {
                throw new ArgumentException("sheetName");
            }

            // Retrieve a reference to the worksheet
            var theWorksheet = ((WorksheetPart)(workbookPart.GetPartById(theSheet.Id))).Worksheet;

            // Searching for cell
            var theCell = theWorksheet.Descendants<Cell>().Where(c => c.CellReference == addressName).FirstOrDefault();

            // Get the cell value
            if (theCell != null)
            {
                value = theCell.InnerText;

                // If requested cell contains any text and not number
                if (theCell.DataType != null)
                {
                    if (theCell.DataType.Value == CellValues.SharedString)
                    {
                        SharedStringTablePart shareStringPart = workbookPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();

                        if (shareStringPart != null)
                        {
                            value = shareStringPart.SharedStringTable.ElementAt(int.Parse(value)).InnerText;
                            return value;
                        }
                        
                        return null;
                    }
                    
                    return value.Length > 0 ? value : null; // строка, число, логическое значение; ячейка только с форматом - пустая
                }
                
                return value.Length > 0 ? value : null; // число
            }
            
            return null;
        }
        
        /// <summary>
        /// Writes a new workbook with OpenXmlWriter, so rows stream to the file instead of being
        /// built as a DOM first. The stylesheet goes first, then the worksheets. The workbook part
        /// with its sheet list comes last, once every worksheet part exists. Merges and list checks
        /// for each sheet collect in wsValid and are written after that sheet's SheetData.
        /// </summary>
        public bool SaveAsFree(string fileName)
        {
            try
            {
                using (SpreadsheetDocument xl = SpreadsheetDocument.Create(fileName, SpreadsheetDocumentType.Workbook))
                {
                    OpenXmlWriter writer;
                    WorkbookPart workbookPart = xl.AddWorkbookPart();
                    WorksheetPart worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                    Workbook workbook = new Workbook();
                    Sheets sheets = new Sheets();

                    WorkbookStylesPart sp = workbookPart.AddNewPart<WorkbookStylesPart>();
                    sp.Stylesheet = GenerateStylesheet();
                    sp.Stylesheet.Save();

                    writer = OpenXmlWriter.Create(worksheetPart);
                    writer.WriteStartElement(new Worksheet());
                    writer.WriteStartElement(new SheetData());
                    int i = 0;
                    UInt32Value iSheetId = 0;
                    List<Sheet> sheetList = new List<Sheet>();
                    Worksheet wsValid = new Worksheet(); // объединения и проверки данных пишутся после SheetData
                    foreach (InternalRow ir in m_data.Rows)
                    {
                        ++i;

                        // When the counter reaches 20000, the current sheet is closed and that
                        // table row starts a new sheet as row 1. So each sheet holds 19999 rows:
                        // the 20000th table row lands on sheet 2, row 1.
                        if (i == 20000)
                        {
                            i = 1;

                            // The closed sheet is listed now, because worksheetPart is about to
                            // point at the next part.
                            sheetList.Add(new Sheet() { Name = $"Лист {++iSheetId}", SheetId = iSheetId, Id = xl.WorkbookPart.GetIdOfPart(worksheetPart) });

                            writer.WriteEndElement(); // END SheetData
                            WriteValidators(writer, ref wsValid);
                            writer.WriteEndElement(); // END Worksheet
                            writer.Close();

                            worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                            writer = OpenXmlWriter.Create(worksheetPart);
                            writer.WriteStartElement(new Worksheet());
                            writer.WriteStartElement(new SheetData());
                        }

                        List<OpenXmlAttribute> oxa;
                        // The row number attribute restarts with each sheet, matching i.
                        writer.WriteStartElement(new Row(), new List<OpenXmlAttribute>() { new OpenXmlAttribute("r", null, i.ToString()) });
                        UInt32Value iCell = 0;
                        foreach (InternalCell ic in ir.Cells)
                        {
                            // Column checks go into this sheet's wsValid. CreateValidator skips a
                            // range that already has a check, so many rows with lists in one
                            // column add a single check.
                            if (ic.HasValidator)
                            {
                                string columnId = GetColumnId(iCell);
                                CreateValidator(wsValid, columnId + "2:" + columnId + "1048576", ic.ValidValues);
                            }
                            // ConstructCell only decides the type and shortens long text here. The
                            // cell object itself is not written; the s attribute below supplies
                            // the StyleIndex + 1 offset that GenerateStylesheet expects.
                            Cell cell = ConstructCell(ic.Value, new CellFormatEx() { uStyleIndex = ic.StyleIndex+1}, xl.WorkbookPart);
                            oxa = new List<OpenXmlAttribute>()
                            {
                                new OpenXmlAttribute("s", null, $"{ic.StyleIndex + 1}" ),
                                new OpenXmlAttribute("t", null, $"{cell.DataType}" ),
                                new OpenXmlAttribute("r", "", string.Format("{0}{1}", GetColumnId(iCell++), i)),
                            };

                            writer.WriteStartElement(new Cell(), oxa);
                            writer.WriteElement(new CellValue(cell.CellValue.Text)); // значение, укороченное в ConstructCell
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                        // Merges use the sheet-local row number i.
                        if (ir.IsMerged)
                        {
                            MergeRow(wsValid, i, m_data.ColumnCount);
                        }
                    }
                    writer.WriteEndElement(); // END SheetData
                    WriteValidators(writer, ref wsValid);
                    writer.WriteEndElement(); // END Worksheet
                    writer.Close();

                    // create workbook with 1 worksheet
                    writer = DocumentFormat.OpenXml.OpenXmlWriter.Create(workbookPart);
                    // The workbook is written last, listing every sheet collected above plus the
                    // one closed just before.
                    writer.WriteStartElement(workbook);
                    writer.WriteStartElement(sheets);
                    sheetList.Add(new Sheet() { Name = $"Лист {++iSheetId}", SheetId = iSheetId, Id = xl.WorkbookPart.GetIdOfPart(worksheetPart) });
                    sheetList.ForEach(sheet => {
                        writer.WriteElement(sheet);
                    });
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.Close();                    
                }
                return true;
            }
            catch (Exception ex)
            {
                m_strErrMsg = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Writes the collected children of wsValid into the open worksheet in their existing
        /// order. It then replaces wsValid with an empty worksheet, so the next sheet starts
        /// without the previous sheet's merges and checks. It must run between closing SheetData
        /// and closing Worksheet.
        /// </summary>
        private static void WriteValidators(OpenXmlWriter writer, ref Worksheet wsValid)
        {
            foreach (OpenXmlElement element in wsValid.ChildElements) // MergeCells, затем DataValidations - по схеме
            {
                writer.WriteElement(element);
            }
            wsValid = new Worksheet();
        }

        // Объединяет строку листа от колонки A до последней колонки таблицы
        private static void MergeRow(Worksheet ws, int nRow, int nColumns)
        {
            // The single MergeCells element is created on first use. Count is recomputed from the
            // children, so it stays correct as merges are added. For row 5 and 3 columns the
            // reference is A5:C5.
            MergeCells mergeCells = ws.GetFirstChild<MergeCells>();
            if (mergeCells == null)
            {
                mergeCells = new MergeCells();
                ws.AddChild(mergeCells); // на своё место по схеме
            }
            mergeCells.Append(new MergeCell() { Reference = "A" + nRow + ":" + GetColumnId((uint)(nColumns - 1)) + nRow });
            mergeCells.Count = (uint)mergeCells.ChildElements.Count;
        }
        public string GetLastError()
        {
            return m_strErrMsg;
        }
        // CreateSpreadsheet method end

        private static String GetColumnId(UInt32Value iColumn_)
        {
            // Номер колонки с 0 в буквы колонки Excel: 0 - A, 25 - Z, 26 - AA (ссылки ячеек и диапазоны листа)
            
            String strRef = "";
            // Same mapping as GetExcelColumnId, but unsigned. For 26 the remainder gives A, the
            // quotient 1 is decremented to 0 by the loop test, and 0 then gives another A, making
            // AA. The next test sees 0 and stops.
            UInt32 iColumn = UInt32Value.ToUInt32(iColumn_);
            
            do
            {
                UInt32 iRemainder = iColumn % 26;
                UInt32 iCodeOfLetter = 65 + iRemainder;
                strRef = strRef.Insert(0, ((char)iCodeOfLetter).ToString());
                iColumn = iColumn / 26;
            }
            while (iColumn-- > 0); // старшие буквы без нуля: после Z идет AA

            return strRef;
        }
        /// <summary>
        /// Reads the letters as base-26 digits with A as 1: AA is 1*26 + 1 = 27, minus 1 gives 26.
        /// It expects upper-case letters only, since it subtracts the code just below A.
        /// </summary>
        private static Int32 GetColumnNumber(String strcolidx)
        {
            Int32 sum = 0;
            Int32 mul = 1;
            for (int i = strcolidx.Length - 1; i >= 0; --i)
            {
                sum += (strcolidx[i] - 64) * mul;
                mul *= 26;
            }

            return sum - 1; // A - 0, Z - 25, AA - 26
        }
        /// <summary>
        /// Column letters come from GetColumnId, so column 1 gives B; the row number is appended as
        /// given.
        /// </summary>
        private static String GetCellReference(UInt32Value iRow_, UInt32Value iColumn_)
        {
            if (UInt32Value.ToUInt32(iColumn_) < 1)
            {
                iColumn_ = 1;
            }
            return GetColumnId(iColumn_) + iRow_.ToString();
        }
        /// <summary>
        /// Compares with ==, which for these element classes means the same object. It finds the
        /// position of the very instance passed in, or -1, and an equal-looking copy is not
        /// matched. The other overloads work the same way.
        /// </summary>
        private static int FindIndex(CellFormats items, CellFormat sample)
        {
            int iRet = 0;
            foreach (CellFormat cf in items)
            {
                if (cf == sample)
                {
                    return iRet;
                }
                ++iRet;
            }
            return -1;
        }
        private static int FindIndex(Fonts items, Font sample)
        {
            int iRet = 0;
            foreach (Font cf in items)
            {
                if (cf == sample)
                {
                    return iRet;
                }
                ++iRet;
            }
            return -1;
        }
        private static int FindIndex(Borders items, Border sample)
        {
            int iRet = 0;
            foreach (Border cf in items)
            {
                if (cf == sample)
                {
                    return iRet;
                }
                ++iRet;
            }
            return -1;
        }
        private static int FindIndex(NumberingFormats items, NumberingFormat sample)
        {
            int iRet = 0;
            foreach (NumberingFormat nf in items)
            {
                if (nf == sample)
                {
                    return iRet;
                }
                ++iRet;
            }
            return -1;
        }

        /// <summary>
        /// Creates the CellFormats collection when missing, appends the format and returns its new
        /// position. The document must already have a styles part with a stylesheet. AppendFont and
        /// AppendBorder follow the same pattern.
        /// </summary>
        private static int AppendCellFormat(SpreadsheetDocument document, CellFormat cellFormat)
        {
            Stylesheet sta = document.WorkbookPart.WorkbookStylesPart.Stylesheet;
            if (sta.CellFormats == null)
                sta.CellFormats = new CellFormats();
            sta.CellFormats.AppendChild(cellFormat);
            return FindIndex(sta.CellFormats, cellFormat);
        }
        private static int AppendFont(SpreadsheetDocument document, Font font)
        {
            Stylesheet sta = document.WorkbookPart.WorkbookStylesPart.Stylesheet;
            if (sta.Fonts == null)
                sta.Fonts = new Fonts();
            sta.Fonts.AppendChild(font);
            return FindIndex(sta.Fonts, font);
        }
        private static int AppendBorder(SpreadsheetDocument document, Border border)
        {
            Stylesheet sta = document.WorkbookPart.WorkbookStylesPart.Stylesheet;
            if (sta.Borders == null)
                sta.Borders = new Borders();
            sta.Borders.AppendChild(border);
            return FindIndex(sta.Borders, border);
        }
        private static UInt32Value AppendNumberingFormat(SpreadsheetDocument document, NumberingFormat numberingFormat)
        {
            Stylesheet sta = document.WorkbookPart.WorkbookStylesPart.Stylesheet;
            if (sta.NumberingFormats == null)
                sta.NumberingFormats = new NumberingFormats();
            Int32 val = FindIndex(sta.NumberingFormats, numberingFormat)+1000;
            numberingFormat.NumberFormatId = UInt32Value.FromUInt32((UInt32)val);
            sta.NumberingFormats.AppendChild(numberingFormat);
            return numberingFormat.NumberFormatId;
        }

        /// <summary>
        /// Adds four entries to an existing stylesheet: a 12-point wrapping format, a bold 12-point
        /// wrapping format, a thin border on all four sides, and a bordered dd/mm/yyyy date format.
        /// Their positions come back through the ref arguments. Each format is built after its font
        /// or border is appended, because it needs that element's index.
        /// </summary>
        static private void WriteFormat(SpreadsheetDocument document, ref UInt32Value iCellFormatUsual, ref UInt32Value iCellFormatBold, ref UInt32Value iTableBorder, ref UInt32Value iTableDateCellFormat)
        {
            FontSize fs_usual;
            Font f_usual;
            CellFormat cf_usual;
            Alignment a_usual;

            FontSize fs_bold;
            Font f_bold;
            CellFormat cf_bold;
            Alignment a_bold;

            fs_usual = new FontSize() { Val = 12 };
            f_usual = new Font() { FontSize = fs_usual };
            cf_usual = new CellFormat() { ApplyFont = true, FontId = UInt32Value.FromUInt32((UInt32)AppendFont(document, f_usual)) };
            a_usual = new Alignment() { WrapText = true };
            cf_usual.AppendChild(a_usual);
            iCellFormatUsual = UInt32Value.FromUInt32((UInt32)AppendCellFormat(document, cf_usual));

            fs_bold = new FontSize() { Val = 12 };
            f_bold = new Font() { FontSize = fs_bold, Bold = new Bold()};
            cf_bold = new CellFormat() { ApplyFont = true, FontId = UInt32Value.FromUInt32((UInt32)AppendFont(document, f_bold)) };
            a_bold = new Alignment() { WrapText = true };
            cf_bold.AppendChild(a_bold);
            iCellFormatBold = UInt32Value.FromUInt32((UInt32)AppendCellFormat(document, cf_bold));

            Border border = new Border();
            border.LeftBorder = new LeftBorder();
            border.LeftBorder.Style = BorderStyleValues.Thin;
            border.RightBorder = new RightBorder();
            border.RightBorder.Style = BorderStyleValues.Thin;
            border.TopBorder = new TopBorder();
            border.TopBorder.Style = BorderStyleValues.Thin;
            border.BottomBorder = new BottomBorder();
            border.BottomBorder.Style = BorderStyleValues.Thin;

            iTableBorder = UInt32Value.FromUInt32((UInt32)AppendBorder(document, border));

            NumberingFormat numberingFormat = new NumberingFormat()
            {
                FormatCode = "dd/mm/yyyy"
            };
            // The date format reuses the cf_usual variable for a new element. The earlier element
            // is already appended and keeps its index in iCellFormatUsual.
            cf_usual = new CellFormat()
            {
                ApplyBorder = true,
                BorderId = iTableBorder,
                ApplyNumberFormat = true,
                NumberFormatId = AppendNumberingFormat(document, numberingFormat)
            };
            iTableDateCellFormat = UInt32Value.FromUInt32((UInt32)AppendCellFormat(document, cf_usual));
        }
    }
}
