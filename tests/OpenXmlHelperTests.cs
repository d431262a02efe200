/*
 * Builds small workbooks and Word templates in a temporary folder for each test with the OpenXML
 * SDK, and runs ExcelGenerator, ExcelUpdater, WordGenerator and WordFiller over them. It then
 * reopens each saved file read-only to check text, cell references, styles and element order.
 * MakeWorkbook and Row create the inputs, while ReadRows and WordTable flatten the outputs into
 * one string array per row, so assertions can compare whole rows. Generator calls keep one order:
 * CreateInstance, then Connect or OpenTable, then positioning and writing, then SaveAs. When
 * SaveAs returns false, GetLastError explains why.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using OpenXmlHelper;
using Xunit;
using S = DocumentFormat.OpenXml.Spreadsheet;
using W = DocumentFormat.OpenXml.Wordprocessing;

// The jobs of 001_OpenXmlHelper, each checked on the written file opened with the OpenXML SDK.
public class OpenXmlHelperTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own folder named by a
    /// fresh GUID, and tests that reuse names such as book.xlsx never share a file.
    /// </summary>
    readonly string m_dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "oxh-" + Guid.NewGuid().ToString("N"))).FullName;

    public void Dispose()
    {
        // The delete is recursive, so every file the test wrote goes with the folder.
        Directory.Delete(m_dir, true);
    }

    string TempFile(string name)
    {
        return Path.Combine(m_dir, name);
    }

    // A workbook with one sheet "Лист 1"; text cells go through the shared strings as Excel writes them.
    string MakeWorkbook(string name, params S.Row[] rows)
    {
        // Cells typed SharedString arrive holding their own text (see Row). The loop below moves
        // each text into the table and rewrites the cell value to its index: the first such cell
        // gets 0, the next 1, and so on, with no deduplication.
        string path = TempFile(name);
        using (SpreadsheetDocument doc = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
        {
            WorkbookPart wb = doc.AddWorkbookPart();
            wb.Workbook = new S.Workbook();
            SharedStringTablePart ssp = wb.AddNewPart<SharedStringTablePart>();
            ssp.SharedStringTable = new S.SharedStringTable();
            foreach (S.Cell c in rows.SelectMany(r => r.Elements<S.Cell>()).Where(c => c.DataType != null && c.DataType.Value == S.CellValues.SharedString))
            {
                ssp.SharedStringTable.AppendChild(new S.SharedStringItem(new S.Text(c.CellValue.Text)));
                c.CellValue = new S.CellValue((ssp.SharedStringTable.ChildElements.Count - 1).ToString());
            }
            // Format 0 is the default and format 1 applies font 1, the bold font, so StyleIndex 1
            // in the tests means bold text.
            wb.AddNewPart<WorkbookStylesPart>().Stylesheet = new S.Stylesheet(new S.Fonts(new S.Font(), new S.Font(new S.Bold())), new S.Fills(new S.Fill(), new S.Fill()),
                new S.Borders(new S.Border()), new S.CellFormats(new S.CellFormat(), new S.CellFormat { FontId = 1, ApplyFont = true }));
            WorksheetPart ws = wb.AddNewPart<WorksheetPart>();
            // Rows keep the order they are given in, and their RowIndex values may skip numbers,
            // as in Job2 where row 6 follows row 3. PageMargins comes after sheetData so Job2 can
            // check that it stays last.
            ws.Worksheet = new S.Worksheet(new S.SheetData(rows), new S.PageMargins { Left = 0.7, Right = 0.7, Top = 0.75, Bottom = 0.75, Header = 0.3, Footer = 0.3 });
            // Job6 passes this sheet name to UpdateCellValue.
            wb.Workbook.AppendChild(new S.Sheets(new S.Sheet { Name = "Лист 1", SheetId = 1, Id = wb.GetIdOfPart(ws) }));
        }
        return path;
    }

    static S.Row Row(uint index, params string[] texts)
    {
        // Column letters come from 'A' + i, so this helper only covers up to 26 texts; Row(2, "x",
        // "y") gives A2 and B2. The text sits in CellValue under a SharedString type and only
        // becomes a valid index once MakeWorkbook rewrites it.
        return new S.Row(texts.Select((t, i) => new S.Cell { CellReference = ((char)('A' + i)).ToString() + index, DataType = S.CellValues.SharedString, CellValue = new S.CellValue(t) })) { RowIndex = index };
    }

    // Text of every cell by row (cells in file order), shared strings resolved.
    static List<string[]> ReadRows(string path, out S.Worksheet ws, out S.Stylesheet styles)
    {
        using (SpreadsheetDocument doc = SpreadsheetDocument.Open(path, false))
        {
            WorkbookPart wb = doc.WorkbookPart;
            S.SharedStringTable sst = wb.SharedStringTablePart?.SharedStringTable;
            // Only the first sheet is read.
            ws = ((WorksheetPart)wb.GetPartById(wb.Workbook.Descendants<S.Sheet>().First().Id)).Worksheet;
            styles = wb.WorkbookStylesPart?.Stylesheet;
            // A shared-string cell holds an index into the table, so "1" picks the second item.
            // Any other cell yields its InnerText: a number reads as "3200", an inline string as
            // its text, and a cell with no value as "". Sparse rows give shorter arrays because
            // absent cells are simply not listed.
            return ws.Descendants<S.Row>().Select(r => r.Elements<S.Cell>().Select(c =>
                c.DataType != null && c.DataType.Value == S.CellValues.SharedString ? sst.ElementAt(int.Parse(c.CellValue.Text)).InnerText
                : c.InnerText).ToArray()).ToList();
        }
    }

    static List<string[]> ReadRows(string path)
    {
        S.Worksheet ws;
        S.Stylesheet styles;
        return ReadRows(path, out ws, out styles);
    }

    static List<string[]> WordTable(string path, out W.Body body)
    {
        using (WordprocessingDocument doc = WordprocessingDocument.Open(path, false))
        {
            // Every output must be saved as a document, even one built from a .dotx template.
            Assert.Equal(WordprocessingDocumentType.Document, doc.DocumentType);
            body = doc.MainDocumentPart.Document.Body;
            // Only the first table of the body is returned, one array of cell texts per row.
            return body.Elements<W.Table>().First().Elements<W.TableRow>().Select(r => r.Elements<W.TableCell>().Select(c => c.InnerText).ToArray()).ToList();
        }
    }

    [Fact]
    public void Job1_ExcelReportFromRows()
    {
        ExcelGenerator gen = ExcelGenerator.CreateInstance();
        int first = 0;
        // The third and fourth arguments choose a template file. Here false and "" start a new
        // workbook, while Job2 and the missing-template test pass true and a path.
        Assert.True(gen.Connect(true, "", false, "", 0, 0, ref first));
        // Rows here are zero-based and cells one-based, so row 0, cell 1 is A1.
        gen.SetCurrentRow(0);
        gen.SetCurrentCell(1);
        // Tracing 0x00BBGGRR: 0x00FFFF has blue 00, green FF, red FF and is written as ARGB
        // FFFFFF00; 0xFF0000 has blue FF, green 00, red 00 and is written as FF0000FF.
        gen.SetCurrentCellText("Ведомость", true, false, false, 0x00FFFF, 0xFF0000); // host colours 0x00BBGGRR: yellow fill, blue text
        // The merge is checked as A1:B1, the width of the two-column rows, though only A1 held
        // text when the merge was requested.
        gen.MergeCurrentRow();
        // Row 1 from column 1 writes A2 and B2 and leaves the current cell at B2, which is the
        // cell the validation below attaches to.
        gen.SetCellsText(1, 1, "Марка", "Материал");
        // The list applies from the current cell down to row 1048576, the last row of a sheet, and
        // Formula1 holds the items joined by commas inside quotes.
        gen.SetCurrentCellValidTextValues("Бетон", "Кирпич");
        gen.SetCellsText(2, 1, "Ст-1", "42");
        string path = TempFile("report.xlsx");
        Assert.True(gen.SaveAs(path), gen.GetLastError());

        S.Worksheet ws;
        S.Stylesheet styles;
        List<string[]> rows = ReadRows(path, out ws, out styles);
        Assert.Equal(new[] { "Ведомость" }, rows[0]);
        Assert.Equal(new[] { "Марка", "Материал" }, rows[1]);
        Assert.Equal(new[] { "Ст-1", "42" }, rows[2]);
        Assert.Equal("B3", ws.Descendants<S.Cell>().Last().CellReference.Value);
        // The StyleIndex of A1 points to a cell format, whose FontId and FillId point into the
        // font and fill lists.
        S.CellFormat fmt = styles.CellFormats.Elements<S.CellFormat>().ElementAt((int)ws.Descendants<S.Cell>().First().StyleIndex.Value);
        S.Font font = styles.Fonts.Elements<S.Font>().ElementAt((int)fmt.FontId.Value);
        Assert.NotNull(font.GetFirstChild<S.Bold>());
        Assert.Equal("FF0000FF", font.GetFirstChild<S.Color>().Rgb.Value);
        Assert.Equal("FFFFFF00", styles.Fills.Elements<S.Fill>().ElementAt((int)fmt.FillId.Value).PatternFill.ForegroundColor.Rgb.Value);
        S.DataValidation dv = ws.Descendants<S.DataValidation>().Single();
        Assert.Equal("B2:B1048576", dv.SequenceOfReferences.InnerText);
        Assert.Equal("\"Бетон,Кирпич\"", dv.Formula1.Text);
        Assert.Equal("A1:B1", ws.Descendants<S.MergeCell>().Single().Reference.Value);
        // The spreadsheet schema fixes the order of worksheet children, so mergeCells and
        // dataValidations must follow sheetData in exactly this order.
        Assert.Equal(new[] { "sheetData", "mergeCells", "dataValidations" }, ws.Elements().Select(e => e.LocalName));

        // column 27 is AA; a text past the cell limit is written shortened
        gen = ExcelGenerator.CreateInstance();
        Assert.True(gen.Connect(true, "", false, "", 0, 0, ref first));
        // Columns 1 to 26 get "c1" to "c26". The 27th text has 40,000 characters, above the 32,767
        // (short.MaxValue) a cell can hold.
        gen.SetCellsText(0, 1, Enumerable.Range(1, 27).Select(n => n < 27 ? "c" + n : new string('x', 40000)).ToArray());
        Assert.True(gen.SaveAs(path = TempFile("wide.xlsx")), gen.GetLastError());
        // The written text is expected to begin with a fixed notice instead of the x characters,
        // and to fit within the limit.
        Assert.StartsWith("Очень длинная строка", ReadRows(path, out ws, out styles)[0][26]);
        Assert.True(ReadRows(path)[0][26].Length <= short.MaxValue);
        Assert.Equal("AA1", ws.Descendants<S.Cell>().Last().CellReference.Value);
    }

    [Fact]
    public void Job2_ExcelReportIntoTemplate()
    {
        // Row 3 holds empty bold-styled cells, and the data written later is expected to carry
        // that style. Header row 2 mixes an inline string and a number, so both kinds must
        // survive.
        S.Row formatted = new S.Row(new S.Cell { CellReference = "A3", StyleIndex = 1 }, new S.Cell { CellReference = "B3", StyleIndex = 1 }) { RowIndex = 3 };
        S.Row header = new S.Row(new S.Cell { CellReference = "A2", DataType = S.CellValues.InlineString, InlineString = new S.InlineString(new S.Text("Марка")) },
            new S.Cell { CellReference = "B2", CellValue = new S.CellValue("3200") }) { RowIndex = 2 };
        // Row 6 follows row 3 with a gap, and the output is expected to read: title, header, two
        // data rows, then that last row.
        string tpl = MakeWorkbook("tpl.xlsx", Row(1, "Ведомость"), header, formatted, Row(6, "Подпись"));
        ExcelGenerator gen = ExcelGenerator.CreateInstance();
        int first = 0;
        Assert.True(gen.Connect(true, "", true, tpl, 0, 0, ref first));
        // In template mode, data row 0 lands on sheet row 3, the formatted row, and data row 1 on
        // row 4, as the A4:B4 merge shows.
        gen.SetCellsText(0, 1, "Ст-1", "Бетон");
        gen.SetCurrentCellValidTextValues("Бетон", "Кирпич");
        gen.SetCellsText(1, 1, "Ст-2", "Кирпич");
        // Validation is requested twice on the same column, yet exactly one DataValidation is
        // expected.
        gen.SetCurrentCellValidTextValues("Бетон", "Кирпич");
        gen.MergeCurrentRow();
        string path = TempFile("out.xlsx");
        Assert.True(gen.SaveAs(path), gen.GetLastError());

        S.Worksheet ws;
        S.Stylesheet styles;
        List<string[]> rows = ReadRows(path, out ws, out styles);
        Assert.Equal(new[] { "Ведомость" }, rows[0]);
        Assert.Equal(new[] { "Марка", "3200" }, rows[1]);
        Assert.Equal(new[] { "Ст-1", "Бетон" }, rows[2]);
        Assert.Equal(new[] { "Ст-2", "Кирпич" }, rows[3]);
        Assert.Equal(new[] { "Подпись" }, rows[4]);
        Assert.All(ws.Descendants<S.Row>().Skip(2).Take(2).SelectMany(r => r.Elements<S.Cell>()), c => Assert.Equal(1u, c.StyleIndex.Value));
        // The range is expected to start at B2, not B3.
        Assert.Equal("B2:B1048576", ws.Descendants<S.DataValidation>().Single().SequenceOfReferences.InnerText);
        Assert.Equal("A4:B4", ws.Descendants<S.MergeCell>().Single().Reference.Value);
        // The template's pageMargins must keep its place after the added mergeCells and
        // dataValidations.
        Assert.Equal(new[] { "sheetData", "mergeCells", "dataValidations", "pageMargins" }, ws.Elements().Select(e => e.LocalName));
        ExcelUpdater.UpdateExistCellString(path, "Блок", 4, "B"); // the written cells carry their references
        // Only the fourth row changes: B4 is found by its stored reference and its text replaced.
        Assert.Equal(new[] { "Ст-2", "Блок" }, ReadRows(path)[3]);
    }

    [Fact]
    public void Job3_ReadTable()
    {
        S.Row numbers = new S.Row(new S.Cell { CellReference = "A2", DataType = S.CellValues.SharedString, CellValue = new S.CellValue("Ст-1") },
            new S.Cell { CellReference = "B2", CellValue = new S.CellValue("3200") }) { RowIndex = 2 };
        S.Row sparse = Row(4, "Итого");
        // Moving the only cell to C4 leaves A4 and B4 absent from the file, and row 3 is absent as
        // well.
        sparse.GetFirstChild<S.Cell>().CellReference = "C4"; // empty cells and rows are not stored
        string path = MakeWorkbook("in.xlsx", Row(1, "Марка", "Длина"), numbers, sparse);
        ExcelGenerator gen = ExcelGenerator.CreateInstance();
        Assert.True(gen.OpenTable(path), gen.GetLastError());
        int rows = 0, cols = 0;
        Assert.True(gen.GetTableSize(ref rows, ref cols));
        // The size counts up to the highest row index, 4, and the rightmost column, C, so gaps
        // still count.
        Assert.Equal((4, 3), (rows, cols));
        // GetCellValueAt takes a zero-based row and column, so (0, 1) is B1.
        Assert.Equal("Длина", gen.GetCellValueAt(0, 1));
        Assert.Equal("Ст-1", gen.GetCellValueAt(1, 0));
        // B2 is a plain number cell and comes back as its text.
        Assert.Equal("3200", gen.GetCellValueAt(1, 1));
        Assert.Equal("Итого", gen.GetCellValueAt(3, 2));
        // A cell that is not stored reads as an empty string, not as an error.
        Assert.Equal("", gen.GetCellValueAt(3, 0));
    }

    static string WordReport(string template, string path)
    {
        WordGenerator gen = WordGenerator.CreateInstance();
        int first = 0;
        // An empty template path means a new document; any other path means a template.
        Assert.True(gen.Connect(true, "", template.Length > 0, template, 0, 0, ref first), gen.GetLastError());
        gen.SetCurrentRow(0);
        gen.SetCurrentCell(1);
        // Bold and underline are the second and fourth flags, per the b and u run properties
        // checked in Job4. The colours use the same 0x00BBGGRR order as in the Excel job.
        gen.SetCurrentCellText("Ст-1", true, false, true, 0x00FFFF, 0xFF0000);
        gen.SetCurrentCell(2);
        // uint.MaxValue is passed for both colours of this cell, and its formatting is not
        // checked.
        gen.SetCurrentCellText("3200", false, true, false, uint.MaxValue, uint.MaxValue);
        Assert.True(gen.SaveAs(path), gen.GetLastError());
        return path;
    }

    [Fact]
    public void Job4_WordReportFreeAndIntoTemplate()
    {
        W.Body body;
        // Data row 0 is expected in table row 1, below a first row, even in a new document.
        List<string[]> rows = WordTable(WordReport("", TempFile("free.docx")), out body);
        Assert.Equal(new[] { "Ст-1", "3200" }, rows[1]);
        W.TableCell cell = body.Descendants<W.TableCell>().First(c => c.InnerText == "Ст-1");
        W.RunProperties rp = cell.Descendants<W.Run>().Last().RunProperties;
        // The order b, color, u is the order the WordprocessingML schema requires for run
        // properties.
        Assert.Equal(new[] { "b", "color", "u" }, rp.ChildElements.Select(e => e.LocalName));
        // Text colour 0xFF0000 traces to RGB 0000FF and fill 0x00FFFF to FFFF00, six hex digits
        // each, without the alpha byte that Excel gets.
        Assert.Equal("0000FF", rp.Color.Val.Value);
        Assert.Equal("FFFF00", cell.TableCellProperties.Shading.Fill.Value);
        // Under the schema, tcPr must be the first child of a table cell, ahead of its paragraphs.
        Assert.Same(cell.TableCellProperties, cell.FirstChild);

        string tpl = TempFile("tpl.dotx");
        using (WordprocessingDocument doc = WordprocessingDocument.Create(tpl, WordprocessingDocumentType.Template))
        {
            // The template table has three columns and only a header row, so the written row takes
            // the template's width and its third cell stays empty.
            doc.AddMainDocumentPart().Document = new W.Document(new W.Body(new W.Table(
                new W.TableRow(new[] { "Марка", "Длина", "Материал" }.Select(t => new W.TableCell(new W.Paragraph(new W.Run(new W.Text(t)))))))));
        }
        rows = WordTable(WordReport(tpl, TempFile("tpl.docx")), out body);
        Assert.Equal(new[] { "Марка", "Длина", "Материал" }, rows[0]);
        Assert.Equal(new[] { "Ст-1", "3200", "" }, rows[1]);

        WordGenerator gen = WordGenerator.CreateInstance();
        int first = 0;
        Assert.True(gen.Connect(true, "", true, tpl, 0, 0, ref first));
        // Row 2 skips data rows 0 and 1, which are expected to be created empty before the text
        // goes into the third data row.
        gen.SetCurrentRow(2);
        gen.SetCurrentCell(1);
        gen.SetCurrentCellText("Ст-3", false, false, false, uint.MaxValue, uint.MaxValue);
        Assert.True(gen.SaveAs(TempFile("gap.docx")), gen.GetLastError());
        Assert.Equal(new[] { "", "", "Ст-3" }, WordTable(TempFile("gap.docx"), out body).Skip(1).Select(r => r[0]));
    }

    [Fact]
    public void Job5_WordTemplateFields()
    {
        string tpl = TempFile("fields.dotx");
        using (WordprocessingDocument doc = WordprocessingDocument.Create(tpl, WordprocessingDocumentType.Template))
        {
            MainDocumentPart main = doc.AddMainDocumentPart();
            // Placeholders appear whole, split across runs as "<<", "Author", ">>", and split
            // inside the closing mark as "Date>" then ">". One sits only in a table cell, and a
            // DOCVARIABLE field and a PAGE field follow.
            main.Document = new W.Document(new W.Body(
                new W.Paragraph(new W.Run(new W.Text("Объект: <<Object>>, проверил <<Author>>, <<Stage>>"))),
                new W.Paragraph(new W.Run(new W.Text("Автор: <<")), new W.Run(new W.Text("Author")), new W.Run(new W.Text(">>"))),
                new W.Paragraph(new W.Run(new W.Text("Дата: <<")), new W.Run(new W.Text("Date>")), new W.Run(new W.Text(">"))),
                new W.Paragraph(new W.Run(new W.Text("<<Object>")), new W.Run(new W.Text(">"))),
                new W.Paragraph(new W.Run(new W.Text("Стадия: <<")), new W.Run(new W.Text("Stage")), new W.Run(new W.Text(">>"))),
                new W.Table(new W.TableRow(new W.TableCell(new W.Paragraph(new W.Run(new W.Text("<<Date>>")))))),
                new W.Paragraph(new W.Run(new W.FieldChar { FieldCharType = W.FieldCharValues.Begin }), new W.Run(new W.FieldCode(" DOCVARIABLE  Project  \\* MERGEFORMAT ")),
                    new W.Run(new W.FieldChar { FieldCharType = W.FieldCharValues.Separate }), new W.Run(new W.Text("?")), new W.Run(new W.FieldChar { FieldCharType = W.FieldCharValues.End }),
                    new W.Run(new W.FieldChar { FieldCharType = W.FieldCharValues.Begin }), new W.Run(new W.FieldCode(" PAGE ")), new W.Run(new W.FieldChar { FieldCharType = W.FieldCharValues.End }))));
            // FillDocument is expected to write document variables into this settings part.
            main.AddNewPart<DocumentSettingsPart>().Settings = new W.Settings(new W.Compatibility());
        }
        WordFiller filler = WordFiller.CreateInstance();
        // Only DOCVARIABLE field codes yield names: the PAGE field gives none, and the padding
        // spaces around Project are not part of the name.
        Assert.Equal(new[] { "Project" }, filler.GetDocVars(tpl));
        // Each placeholder name appears once, in order of first appearance, so Date comes fourth.
        // Names split across runs still count.
        Assert.Equal(new[] { "Object", "Author", "Stage", "Date" }, filler.GetDocVarsEx(tpl));
        using (WordprocessingDocument doc = WordprocessingDocument.Open(tpl, false))
        {
            // Reading the names leaves the file's type as a template.
            Assert.Equal(WordprocessingDocumentType.Template, doc.DocumentType);
        }

        // Stage gets no value, and Project is only a document variable, so the two fills below
        // differ in which names they change.
        string[] names = { "Object", "Author", "Date", "Project" }, values = { "Дом 5", "Иванов", "18.12.2026", "ПР-77" };
        string text = TempFile("text.docx"), vars = TempFile("vars.docx");
        Assert.True(filler.FillDocumentEx(names, values, tpl, text), filler.GetLastError());
        W.Body body;
        Assert.Equal(new[] { "18.12.2026" }, WordTable(text, out body)[0]);
        // The text fill removes markers even when they spanned runs, and it keeps unknown
        // placeholders such as <<Stage>> as they are. Split paragraphs read as single strings
        // because InnerText joins their runs.
        Assert.Equal(new[] { "Объект: Дом 5, проверил Иванов, <<Stage>>", "Автор: Иванов", "Дата: 18.12.2026", "Дом 5", "Стадия: <<Stage>>" },
            body.Elements<W.Paragraph>().Take(5).Select(p => p.InnerText));

        Assert.True(filler.FillDocument(names, values, tpl, vars), filler.GetLastError());
        using (WordprocessingDocument doc = WordprocessingDocument.Open(vars, false))
        {
            // FillDocument leaves the field code in place and writes a variable that the field
            // refers to.
            string code = doc.MainDocumentPart.Document.Descendants<W.FieldCode>().Single(c => c.Text.Contains("DOCVARIABLE")).Text;
            // Single() means Project, the only DOCVARIABLE name, becomes a variable; Object,
            // Author and Date are not written as variables.
            W.DocumentVariable dv = doc.MainDocumentPart.DocumentSettingsPart.Settings.Descendants<W.DocumentVariable>().Single();
            // The name is matched together with its surrounding spaces inside the padded field
            // code.
            Assert.Contains(" " + dv.Name.Value + " ", code);
            Assert.Equal("ПР-77", dv.Val.Value);
        }
    }

    [Fact]
    public void Job6_UpdateCellsOfWorkbook()
    {
        S.Row header = Row(1, "Марка", "Длина");
        header.GetFirstChild<S.Cell>().StyleIndex = 1;
        S.Row sparse = Row(4, "Ст-4", "Кирпич");
        sparse.Elements<S.Cell>().Last().CellReference = "C4"; // A4, C4: an empty B4 is not stored
        string path = MakeWorkbook("book.xlsx", header, Row(2, "Ст-1", "3200"), sparse);
        // The third argument makes row 1 the row that new rows copy, as the comment on the row 3
        // call says.
        ExcelUpdater updater = new ExcelUpdater(path, false, 1);
        // Instance calls take a zero-based column and a one-based row, so (1, 2) is B2.
        updater.SetCurrentCell(1, 2, "4100");
        updater.SetCurrentCell(0, 3, "Ст-2"); // new row 3: a copy of template row 1, before row 4
        // (2, 4) is C4, which already exists, so its text is replaced.
        updater.SetCurrentCell(2, 4, "Бетон");
        // The static calls that follow take the path and work on the saved file, so Save has to
        // come first.
        updater.Save();
        // The static calls take text, one-based row, then column letter, while UpdateCellValue
        // takes sheet name, column letter, row, then text.
        ExcelUpdater.UpdateExistCellString(path, "Ст-9", 2, "A");
        ExcelUpdater.UpdateCellValue(path, "Лист 1", "C", 2, "2.5");
        // D1 is added while C1 stays absent, so row 1 reads three texts with no gap.
        ExcelUpdater.UpdateCellValue(path, "Лист 1", "D", 1, "Вес");
        // AA4 must go after C4, because cells are ordered by column number (AA is 27), not by
        // string order, which would put AA4 before B4.
        ExcelUpdater.UpdateCellValue(path, "Лист 1", "AA", 4, "Итого");
        // B4 is absent, yet this call is expected to insert it between A4 and C4.
        ExcelUpdater.UpdateExistCellString(path, "Шт", 4, "B");
        ExcelUpdater.UpdateExistCellString(path, "Ст-5", 5, "B"); // new row 5
        // The text "(5)" is expected to be stored as a shared string.
        ExcelUpdater.UpdateCellValue(path, "Лист 1", "C", 5, "(5)");

        Assert.Equal(new[] { "Марка", "Длина", "Вес" }, ReadRows(path)[0]);
        Assert.Equal(new[] { "Ст-9", "4100", "2.5" }, ReadRows(path)[1]);
        S.Worksheet ws;
        S.Stylesheet styles;
        Assert.Equal(new[] { "Ст-2", "Длина" }, ReadRows(path, out ws, out styles)[2]);
        // Row 3 copies row 1's cells: A3 takes the written text with row 1's style 1, and B3 keeps
        // the copied text.
        S.Cell[] added = ws.Descendants<S.Row>().ElementAt(2).Elements<S.Cell>().ToArray();
        Assert.Equal(new[] { "A3", "B3" }, added.Select(c => c.CellReference.Value));
        Assert.Equal(1u, added[0].StyleIndex.Value);
        Assert.Equal(new[] { "Ст-4", "Шт", "Бетон", "Итого" }, ReadRows(path)[3]);
        Assert.Equal(new[] { "A4", "B4", "C4", "AA4" }, ws.Descendants<S.Row>().ElementAt(3).Elements<S.Cell>().Select(c => c.CellReference.Value));
        // Row 5 is expected to start with an empty A5 cell, so its first text is empty.
        Assert.Equal(new[] { "", "Ст-5", "(5)" }, ReadRows(path)[4].Take(3));
        Assert.Equal(S.CellValues.SharedString, ws.Descendants<S.Cell>().Single(c => c.CellReference == "C5").DataType.Value);
        // Rows stay in ascending order, with the new row 3 between rows 2 and 4 and row 5 at the
        // end.
        Assert.Equal(new uint[] { 1, 2, 3, 4, 5 }, ws.Descendants<S.Row>().Select(r => r.RowIndex.Value));
    }

    [Fact]
    public void MissingTemplate_ConnectFailsWithMessage()
    {
        string missing = TempFile("none.xlsx");
        int first = 0;
        ExcelGenerator excel = ExcelGenerator.CreateInstance();
        Assert.False(excel.Connect(true, "", true, missing, 0, 0, ref first));
        // For both generators, the error text names the missing path.
        Assert.Contains(missing, excel.GetLastError());
        WordGenerator word = WordGenerator.CreateInstance();
        Assert.False(word.Connect(true, "", true, missing, 0, 0, ref first));
        Assert.Contains(missing, word.GetLastError());
    }

    [Fact]
    public void BadCellAddress_UpdaterThrowsNamingTheCell()
    {
        string path = MakeWorkbook("book.xlsx", Row(1, "Марка"), Row(2, "Ст-1"));
        // Without a row to copy, addresses outside the stored cells are errors.
        ExcelUpdater updater = new ExcelUpdater(path, false);
        // Column 5 is the sixth column and row 2 holds only A2, so the message gives column 6, row
        // 2.
        Exception ex = Assert.ThrowsAny<Exception>(() => updater.SetCurrentCell(5, 2, "x"));
        Assert.Contains("колонка 6, строка 2", ex.Message);
        Assert.Contains("колонка 1, строка 9", Assert.ThrowsAny<Exception>(() => updater.SetCurrentCell(0, 9, "x")).Message); // row 8 is missing too
        // The instance stays usable after both exceptions, and Save is expected to complete.
        updater.Save();
    }
}
