using System;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

public class ExcelUpdater
{

    public ExcelUpdater(string docName, bool save, int templateRowIndex = -1)
    {
        SpreadSheet = SpreadsheetDocument.Open(docName, true);
        MainWorkSheetPart = GetWorksheetPartByName(SpreadSheet, "Лист 1");
        SaveImmediately = save;
        if (templateRowIndex >= 0)
        {
            Row templRow = MainWorkSheetPart.Worksheet.Elements<SheetData>().First().Elements<Row>().Where(r => r.RowIndex == templateRowIndex).First();
            templateRow = (Row)templRow.CloneNode(true);
        }
    }

    private SpreadsheetDocument SpreadSheet;
    private WorksheetPart MainWorkSheetPart=null;
    private Row templateRow = null;
    private bool SaveImmediately = true;
    public void Save()
    {
        MainWorkSheetPart.Worksheet.Save();
        SpreadSheet.WorkbookPart.Workbook.Save();
        SpreadSheet.Dispose(); // без закрытия пакета изменения не попадают в файл
    }

    public void SetCurrentCell(int col, int row, string text)
    {
        if (MainWorkSheetPart != null)
        {
            Cell excell = GetCell(MainWorkSheetPart.Worksheet, col, row, templateRow);
            if (excell == null)
            {
                throw new Exception(String.Format("Не найдена указанная ячейка Excel (колонка {0}, строка {1})", col+1, row));
            }
            excell.CellValue = new CellValue(text);
            excell.DataType = new EnumValue<CellValues>(CellValues.String);
            if (SaveImmediately)
            {
                MainWorkSheetPart.Worksheet.Save();
                SpreadSheet.WorkbookPart.Workbook.Save();
            }
        }
        else
        {
            throw new Exception("Не найден лист Excel \"Лист 1\"");
        }
    }

    /// <summary>
    /// Given a worksheet, a column name and a row index, this method returns the cell. 
    /// </summary>
    /// <param name="worksheet">The worksheet to search in.</param>
    /// <param name="columnName">Name of the column.</param>
    /// <param name="rowIndex">Index of the row.</param>
    /// <returns>The cell object at the given address.</returns>
    private static Cell GetCell(Worksheet worksheet, string columnName, int rowIndex)
    {
        Row row = GetRow(worksheet, rowIndex);
        if (row == null)
            return null;
        return row.Elements<Cell>().Where(c => String.Compare(c.CellReference.Value, columnName + rowIndex, true) == 0).First();
    }

    private static int GetColumnIndexFromName(string columnName)
    {
        columnName = columnName.ToUpperInvariant();
        int sum = 0;

        for (int i = 0; i < columnName.Length; i++)
        {
            sum *= 26;
            sum += (columnName[i] - 'A' +1);
        }

        return sum;
    }

    private static string GetColumnNameFromReference(string cellReference)
    {
        return new string(cellReference.TakeWhile(char.IsLetter).ToArray());
    }

    private static string GetExcelColumnName(int columnNumber)
    {
        string columnName = "";

        while (columnNumber > 0)
        {
            int modulo = (columnNumber - 1) % 26;
            columnName = Convert.ToChar('A' + modulo).ToString() + columnName;
            columnNumber = (columnNumber - modulo) / 26;
        }

        return columnName;
    }
    /// <summary>
    /// Given a worksheet, a column name, and a row index, gets the cell at the specified column and 
    ///     row. 
    /// </summary>
    /// <param name="worksheet">The worksheet.</param>
    /// <param name="columnName">Name of the column.</param>
    /// <param name="rowIndex">Index of the row.</param>
    /// <returns>Returns the cell at the specified column and row.</returns>
    private static Cell GetOrCreateCell(Worksheet worksheet, string columnName, int rowIndex)
    {
        Row row = GetRow(worksheet, rowIndex);
        if (row == null)
            return null;
        Cell retval = row.Elements<Cell>().Where(c => String.Compare(c.CellReference.Value, columnName + rowIndex, true) == 0).FirstOrDefault();
        if (retval == null)
        {
            string cellReference = columnName + rowIndex;
            retval = new Cell() { CellReference = cellReference };
            int newIndex = GetColumnIndexFromName(columnName);
            // ячейки строки идут по колонкам, пропущенные колонки в файле не хранятся
            Cell refCell = row.Elements<Cell>().FirstOrDefault(c => GetColumnIndexFromName(GetColumnNameFromReference(c.CellReference.Value)) > newIndex);
            if (refCell == null)
            {
                row.AppendChild(retval);
            }
            else
            {
                row.InsertBefore(retval, refCell);
            }
        }
        return retval;

    }
    private static Cell GetCell(Worksheet worksheet, int colIndex, int rowIndex, Row template = null)
    {
        Row row = GetRow(worksheet, rowIndex, template);
        if (row == null)
            return null;
        // ячейка ищется по ссылке: пустые ячейки Excel в строке не хранит
        return row.Elements<Cell>().Where(c => c.CellReference != null && String.Compare(c.CellReference.Value, GetExcelColumnName(colIndex + 1) + rowIndex, true) == 0).FirstOrDefault();
    }


    /// <summary>
    /// Given a worksheet and a row index, return the row.
    /// </summary>
    /// <param name="worksheet">The worksheet to look in.</param>
    /// <param name="rowIndex">The row index.</param>
    /// <param name="template">The row a new row is copied from, or null.</param>
    /// <returns>The row at the given row index, or null.</returns>
    private static Row GetRow(Worksheet worksheet, int rowIndex, Row template = null)
    {
        var search = worksheet.GetFirstChild<SheetData>().Elements<Row>().Where(r => r.RowIndex == rowIndex);
        if (search.Count() == 0)
        {
            SheetData parent = worksheet.GetFirstChild<SheetData>();
            Row previous = worksheet.GetFirstChild<SheetData>().Elements<Row>().Where(r => r.RowIndex == (rowIndex - 1)).FirstOrDefault();
            if (previous == null)
            {
                return null;
            }
            Row newOne = template == null ? new Row() : (Row)template.CloneNode(true);
            newOne.RowIndex = (UInt32)previous.RowIndex + 1;
            if (template != null)
            {
                // копия строки-шаблона: ячейки со стилями, ссылки переносятся на новую строку
                foreach (Cell cell in newOne.Elements<Cell>().Where(c => c.CellReference != null))
                {
                    cell.CellReference = GetColumnNameFromReference(cell.CellReference.Value) + newOne.RowIndex;
                }
            }
            else
            {
                for (int i = 0; i < 16; i++)
                {
                    newOne.Append(new Cell() { CellReference = GetExcelColumnName(i + 1) + newOne.RowIndex });
                }
            }
            parent.InsertAfter(newOne, previous); // строки листа идут по порядку номеров
            worksheet.Save();


            search = worksheet.GetFirstChild<SheetData>().Elements<Row>().Where(r => r.RowIndex == rowIndex);
        }
            return search.First();
    }

    /// <summary>
    /// Given a SpreadsheetDocument and a worksheet name, get the WorkSheetPart based on the worksheet name.
    /// </summary>
    /// <param name="document">The document to look in.</param>
    /// <param name="sheetName">The worksheet name.</param>
    /// <returns>The WorkSheetPart, based on the worksheet name, or null if there's an error.</returns>
    private static WorksheetPart GetWorksheetPartByName(SpreadsheetDocument document, string sheetName)
    {
        IEnumerable<Sheet> sheets = document.WorkbookPart.Workbook.GetFirstChild<Sheets>().Elements<Sheet>().Where(s => s.Name == sheetName);

        if (sheets.Count() == 0)
        {
            // The specified worksheet does not exist.
            return null;
        }

        string relationshipId = sheets.First().Id.Value;
        return (WorksheetPart)document.WorkbookPart.GetPartById(relationshipId);
    }



    private void UpdateCell(string docName, string text, int rowIndex, string columnName)
    {
        // Open the document for editing.
        using (SpreadsheetDocument document = SpreadsheetDocument.Open(docName, true))
        {
            WorksheetPart worksheetPart = GetWorksheetPartByName(document, "Лист 1");

            if (worksheetPart != null)
            {
                Worksheet worksheet = new Worksheet();
                worksheetPart.Worksheet = worksheet;
                SheetData sheetData = new SheetData();
                Row topRow = new Row() { RowIndex = (UInt32)rowIndex };
                Cell concatenatedCell = new Cell()
                {
                    CellReference = (columnName) + rowIndex.ToString(),
                    DataType = CellValues.Number,
                    CellValue = new CellValue(text)
                };

                topRow.Append(concatenatedCell);
                sheetData.Append(topRow);
                worksheet.Append(sheetData);

                worksheetPart.Worksheet.Save();
            }

            document.WorkbookPart.Workbook.Save();
        }
    }

    public static void UpdateExistCellString(string docName, string text, int rowIndex, string columnName)
    {
        // Open the document for editing.
        using (SpreadsheetDocument document = SpreadsheetDocument.Open(docName, true))
        {
            WorksheetPart worksheetPart = GetWorksheetPartByName(document, "Лист 1");
            if (worksheetPart != null)
            {
                Cell cell = GetOrCreateCell(worksheetPart.Worksheet, columnName, rowIndex);
                cell.DataType = CellValues.InlineString;
                cell.CellValue = null; // убираем прежнее значение, иначе оно остается рядом со строкой
                DocumentFormat.OpenXml.Spreadsheet.InlineString inlineString = new DocumentFormat.OpenXml.Spreadsheet.InlineString();
                DocumentFormat.OpenXml.Spreadsheet.Text t = new DocumentFormat.OpenXml.Spreadsheet.Text();
                t.Text = text;
                inlineString.Text = t;
                cell.InlineString = inlineString;

                worksheetPart.Worksheet.Save();
            }

            document.WorkbookPart.Workbook.Save();
        }
    }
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


        // The text does not exist in the part. Create the new SharedStringItem and return its index.
        sharedStringTablePart.SharedStringTable.AppendChild(new SharedStringItem(new Text(text)));
        sharedStringTablePart.SharedStringTable.Save();

        return i;
    }

    private static bool IsNumeric(string value)
    {
        return double.TryParse(value, System.Globalization.NumberStyles.Float,
            System.Globalization.CultureInfo.InvariantCulture, out double result);
    }

    public static void UpdateCellValue(string filePath, string sheetName, string columnName, uint rowIndex, string value)
    {
        using (SpreadsheetDocument spreadSheet =
            SpreadsheetDocument.Open(filePath, true))
        {
            WorkbookPart workbookPart = spreadSheet.WorkbookPart;

            // Находим лист по имени
            Sheet theSheet = workbookPart.Workbook.Descendants<Sheet>().
                FirstOrDefault(s => s.Name == sheetName);

            //попытка найти лист по умолчанию
            if (theSheet == null)
            {
                theSheet = workbookPart.Workbook.Descendants<Sheet>().
                    FirstOrDefault(s => s.Name == "Sheet1");
            }

            if (theSheet == null)
            {
                throw new Exception("Sheet not found");
            }

            // The SheetData object will contain all the data.
            WorksheetPart wsPart = (WorksheetPart)
                (workbookPart.GetPartById(theSheet.Id));

            SheetData sheetData = wsPart.Worksheet.GetFirstChild<SheetData>();

            // Находим строку
            Row theRow = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex != null && r.RowIndex == rowIndex);

            // Если строка не найдена, создаем новую
            if (theRow == null)
            {
                theRow = new Row() { RowIndex = rowIndex };
                // тут попробуем чтоб оптимизировать поиск по очередной строке - если она не нашлась, то она просто в конец добавится
                var oneAfter = sheetData.Elements<Row>().
                    FirstOrDefault(r => r.RowIndex > rowIndex);
                if (oneAfter != null)
                {
                    sheetData.InsertBefore(theRow, oneAfter);
                }
                else
                {
                    sheetData.Append(theRow);
                }
            }

            string cellReference = columnName + rowIndex;

            // Находим ячейку
            Cell cell = theRow.Elements<Cell>().FirstOrDefault(c => c.CellReference == cellReference);

            // Если ячейка не найдена, создаем новую
            if (cell == null)
            {
                cell = new Cell()
                {
                    CellReference = cellReference
                };

                Cell refCell = null;
                foreach (Cell  c in theRow.Elements<Cell>())
                {
                    if (GetColumnIndexFromName(GetColumnNameFromReference(c.CellReference.Value)) > GetColumnIndexFromName(columnName))
                    {
                        refCell = c;
                        break;
                    }
                }

                if (refCell != null)
                {
                    theRow.InsertBefore(cell, refCell);
                }
                else
                {
                    theRow.Append(cell);
                }
            }

            // А вот тут надо определедить - числовой параметр или строка
            
            if (IsNumeric(value))
            {
                cell.CellValue = new CellValue(value);
                cell.DataType =
                    new EnumValue<CellValues>(CellValues.Number);
            }
            else
            {
                // Если будет текст, то он сохранится как общая строка идентификатор, который пополняется в общем файле
                SharedStringTablePart shareStringPart;
                if (workbookPart.GetPartsOfType<SharedStringTablePart>().Count() > 0)
                {
                    shareStringPart = workbookPart.GetPartsOfType<SharedStringTablePart>().First();
                }
                else
                {
                    shareStringPart = workbookPart.AddNewPart<SharedStringTablePart>();
                    shareStringPart.SharedStringTable = new SharedStringTable();
                }

                // Insert the text into the SharedStringTablePart.
                int index = InsertSharedStringItem(value, shareStringPart);

                cell.CellValue = new CellValue(index.ToString());
                cell.DataType =
                    new EnumValue<CellValues>(CellValues.SharedString);
            }

            // Save the worksheet.
            wsPart.Worksheet.Save();
        }
    }


}
