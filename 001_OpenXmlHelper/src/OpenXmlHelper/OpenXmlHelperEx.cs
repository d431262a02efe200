/*
 * Fills Word templates whose placeholders are written as <<key>> in the text. GetDocVarsEx opens a
 * .docx, .dotx or .docm template read-only and returns the distinct keys found in body paragraphs
 * and table cells, nested tables included. FillDocumentEx turns name/value arrays into the shared
 * _KeyFillData map, copies the template to the output path and rewrites the copy. ScanParagraph
 * walks the Text elements and replaces each key with the value ProverkaTextKey finds for it,
 * including keys split over several Text elements or runs. The public methods turn exceptions into
 * a null or false result and keep the message for GetLastError.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace OpenXmlHelper
{
    internal class InTable
    {
        public int iRow;
        public int iCell;
        public string sText;
        public bool bBold;
        public bool bItalic;
        public bool bUnderline;
        public uint uColor;
        public uint uBkColor;
    }
    public partial class WordFiller
    {
        /// <summary>
        /// Вытаскиваем все поля из шаблона
        /// </summary>
        /// <param name="sTemplate"> путь к шаблону</param>
        /// <returns>массив с названием полей</returns>
        public string[] GetDocVarsEx(string sTemplate)
        {
            try
            {
                // The extension test is case-insensitive because of ToLower. Any other extension,
                // or a path without one, gives null without opening the file.
                string strExp = Path.GetExtension(sTemplate);
                strExp = strExp.ToLower();
                if ((strExp == ".docx") ||
                    (strExp == ".dotx") ||
                    (strExp == ".docm"))
                {
                    // Open the document read-only ("false").
                    using (WordprocessingDocument document = WordprocessingDocument.Open(sTemplate, false))
                    {
                        List<string> _ListVar = new List<string>();
                        // Only direct children of the main body are read, so headers and footers
                        // are not searched; tables are handled separately below.
                        Body body = document.MainDocumentPart.Document.Body;
                        IEnumerable<Paragraph> paragraphs = body.Elements<Paragraph>();
                        foreach (Paragraph para in paragraphs)
                        {
                            // InnerText joins the text of all runs, so a key broken across runs by
                            // formatting is still found here in one piece.
                            FindAllTextKey(para.InnerText, _ListVar);
                        }

                        List<Table> tablesList = body.Elements<Table>().ToList();
                        FindInTable(tablesList, _ListVar);

                        // An empty result is reported as null rather than as an empty array, the
                        // same as for an unsupported extension or an error.
                        if (_ListVar.Count > 0)
                        {
                            return _ListVar.ToArray();
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                // The caller only sees null; the reason is kept for GetLastError.
                mStrLastError = e.Message;
                return null;
            }
        }
        /// <summary>
        /// Appends each distinct text found between a "&lt;&lt;" and the next "&gt;&gt;" after it,
        /// scanning left to right. For example, "A &lt;&lt;Name&gt;&gt; and &lt;&lt;Date&gt;&gt;,
        /// &lt;&lt;Name&gt;&gt;" adds "Name" and then "Date", each once. Names are compared
        /// case-sensitively, "&lt;&lt;&gt;&gt;" yields an empty name, and
        /// "&lt;&lt;a&lt;&lt;b&gt;&gt;" yields "a&lt;&lt;b". An opening "&lt;&lt;" with no
        /// "&gt;&gt;" after it ends the scan.
        /// </summary>
        private void FindAllTextKey(string TextStr, List<string> _ListVar)
        {
            int iSearchFrom = 0;
            bool bLoop = true;
            while (bLoop)
            {
                int posFirst = TextStr.IndexOf("<<", iSearchFrom);
                if (posFirst > -1)
                {
                    int posSecond = TextStr.IndexOf(">>", posFirst);
                    if (posSecond > -1)
                    {
                        posFirst = posFirst + 2;
                        int iLenStr = posSecond - posFirst;
                        string strName = TextStr.Substring(posFirst, iLenStr);
                        bool bFound = false;
                        for (int i = 0; i < _ListVar.Count(); i++)
                        {
                            if (strName == _ListVar[i])
                            {
                                bFound = true;
                            }
                        }
                        if (!bFound)
                        {
                            _ListVar.Add(strName);
                        }
                        // The next search starts at the closing ">>", past the name just read.
                        iSearchFrom = posSecond;
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    bLoop = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Visits every row and cell of each table. Within a cell, nested tables are searched
        /// before the cell's own paragraphs, so their names are added first.
        /// </summary>
        void FindInTable(List<Table> tablesList, List<string> _ListVar)
        {
            foreach (var tbl in tablesList)
            {
                int iCountRow = tbl.Elements<TableRow>().Count();
                for (int i = 0; i < iCountRow; i++)
                {
                    TableRow rowTable = tbl.Elements<TableRow>().ElementAt(i);
                    int iCountCell = rowTable.Elements<TableCell>().Count();
                    for (int j = 0; j < iCountCell; j++)
                    {
                        TableCell tbCell = rowTable.Elements<TableCell>().ElementAt(j);
                        List<Table> recTableList = tbCell.Elements<Table>().ToList();
                        FindInTable(recTableList, _ListVar);
                        IEnumerable<Paragraph> paragraphs = tbCell.Elements<Paragraph>();
                        foreach (Paragraph para in paragraphs)
                        {
                            FindAllTextKey(para.InnerText, _ListVar);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pairs names[i] with values[i] in _KeyFillData, which ProverkaTextKey reads, so this
        /// field must be set before DoFillDocumentEx runs. A repeated name, or a null or shorter
        /// values array, throws inside the try and gives false; extra values are ignored. A null or
        /// empty names array gives an empty map, so no key is replaced in the copy.
        /// </summary>
        public bool FillDocumentEx(string[] names, string[] values, string sTemplate, string sOutFileName)
        {
            try
            {
                int iSize = names == null ? 0 : names.Length;
                if (iSize > 0)
                {
                    _KeyFillData = new Dictionary<string, string>(iSize);
                    int i = 0;
                    foreach (var name in names)
                    {
                        _KeyFillData.Add(name, values[i++]);
                    }
                }
                else
                {
                    _KeyFillData = new Dictionary<string, string>();
                }

                return DoFillDocumentEx(_KeyFillData, sTemplate, sOutFileName);
            }
            catch (Exception e)
            {
                mStrLastError = e.Message;
                return false;
            }
        }
        /// <summary>
        /// A missing template or another extension returns false without setting an error message.
        /// Otherwise all edits are made on the copy at sOutFileName, and the template is never
        /// opened for writing.
        /// </summary>
        private bool DoFillDocumentEx(Dictionary<string, string> _DictData, string sTemplate, string sOutFileName)
        {
            if (!File.Exists(sTemplate))
            {
                return false;
            }
            string strExp = Path.GetExtension(sTemplate);
            strExp = strExp.ToLower();
            if ((strExp == ".docx") ||
                (strExp == ".dotx") ||
                (strExp == ".docm"))
            {
                // File.Copy does not overwrite, so an existing output file throws and
                // FillDocumentEx returns false.
                File.Copy(sTemplate, sOutFileName);
                // Open the document for read-write ("true").
                using (WordprocessingDocument document = WordprocessingDocument.Open(sOutFileName, true))
                {
                    // Switches the copy's package type to a plain document, so a copy of a .dotx
                    // or .docm template is no longer typed as a template or as macro-enabled. The
                    // file name is left as given.
                    document.ChangeDocumentType(WordprocessingDocumentType.Document);

                    Body body = document.MainDocumentPart.Document.Body;
                    List<Paragraph> paragraphs = body.Elements<Paragraph>().ToList();

                    // Body paragraphs are scanned before tables, and each ScanParagraph call
                    // starts with fresh key state, so a key cannot continue from a paragraph into
                    // a table.
                    ScanParagraph(paragraphs);

                    List<Table> tablesList = body.Elements<Table>().ToList();
                    FindTable(tablesList);

                    document.MainDocumentPart.Document.Save();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same walk as FindInTable, but the paragraphs are rewritten. Each cell gets its own
        /// ScanParagraph call, so a key split over two cells is never joined.
        /// </summary>
        private void FindTable(List<Table> tablesList)
        {
            foreach (var tbl in tablesList)
            {
                int iCountRow = tbl.Elements<TableRow>().Count();
                for (int i = 0; i < iCountRow; i++)
                {
                    TableRow rowTable = tbl.Elements<TableRow>().ElementAt(i);
                    int iCountCell = rowTable.Elements<TableCell>().Count();
                    for (int j = 0; j < iCountCell; j++)
                    {
                        TableCell tbCell = rowTable.Elements<TableCell>().ElementAt(j);
                        List<Table> recTableList = tbCell.Elements<Table>().ToList();
                        FindTable(recTableList);
                        List<Paragraph> paragraphs = tbCell.Elements<Paragraph>().ToList();
                        ScanParagraph(paragraphs);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces &lt;&lt;key&gt;&gt; placeholders in the Text elements of the given paragraphs,
        /// using a small state machine because a key is often split across Text elements of
        /// different runs. bStart means "&lt;&lt;" has been seen and strKey is collecting the key.
        /// txtList holds the Text elements that belong only to the key and are removed on
        /// replacement. bPreStart marks a single "&lt;" that may pair with a following one, and
        /// bPreAnglEnd marks a single "&gt;" awaiting its pair. State carries over between the
        /// paragraphs of the list.
        /// </summary>
        private void ScanParagraph(List<Paragraph> Paras)
        {
            bool bStart = false;
            bool bPreStart = false;
            bool bPreAnglEnd = false;
            string strKey = "";
            List<Text> txtList = new List<Text>();
            Text tPre = null; // текст с началом ключа после другого текста: обрезается только при замене ключа
            string strPre = "";

            foreach (Paragraph para in Paras)
            {
                foreach (Run r in para.Elements<Run>())
                {
                    foreach (Text t in r.Elements<Text>())
                    {
                        // Each Text is classified by what it holds: whole keys, only an opening
                        // "<<", or neither, in which case the current state decides.
                        string sNew = t.Text;
                        int posStart = sNew.IndexOf("<<", 0);
                        if (posStart > -1)
                        {
                            int posEnd = sNew.IndexOf(">>", posStart);
                            if (posEnd > -1)
                            {
                                // это целые ключи <<key>>: заменяем каждый, у которого есть значение
                                bStart = false;
                                bool bReplaced = false;
                                // Example: "Dear <<Name>>!" with Name = "Ann" gives posStart 5,
                                // posEnd 11, iLen 8 and strKey "Name". The text becomes "Dear
                                // Ann!", and the search resumes at 8, after the inserted value, so
                                // a value containing "<<" is not expanded again. A key without a
                                // value is stepped over and left as written.
                                while (posStart > -1 && posEnd > -1)
                                {
                                    int iLen = posEnd + 2 - posStart; // длину ключа
                                    strKey = sNew.Substring(posStart + 2, iLen - 4);// ключ
                                    string strNew = ProverkaTextKey(strKey);
                                    int posNext = posEnd + 2;
                                    if (strNew != null)
                                    {
                                        // заменяем ключ 
                                        sNew = sNew.Remove(posStart, iLen).Insert(posStart, strNew);
                                        posNext = posStart + strNew.Length;
                                        bReplaced = true;
                                    }
                                    posStart = sNew.IndexOf("<<", posNext);
                                    posEnd = posStart > -1 ? sNew.IndexOf(">>", posStart) : -1;
                                }
                                // The changed text is appended as a new Text at the end of the
                                // same run, with spaces preserved so leading or trailing spaces in
                                // values survive. A Text with no known key stays untouched.
                                if (bReplaced)
                                {
                                    t.Remove();
                                    r.Append(new Text(sNew) { Space = SpaceProcessingModeValues.Preserve });
                                }
                            }
                            else
                            {
                                // нашли только начало << 
                                string str1;
                                tPre = null;
                                // If text precedes "<<", this Text is kept and is cut back to that
                                // prefix only when the key is replaced. If "<<" comes first, the
                                // whole Text belongs to the key and is queued for removal.
                                // Example: "Hi <<Na" keeps strPre "Hi " and starts strKey as "Na".
                                if (posStart != 0)
                                {
                                    string str = t.Text.Remove(posStart, t.Text.Length - posStart);
                                    str1 = t.Text.Remove(0, posStart + 2);
                                    tPre = t;
                                    strPre = str;
                                }
                                else
                                {
                                    txtList.Add(t);
                                    str1 = t.Text.Remove(0, 2);
                                }

                                strKey = str1;
                                bStart = true;
                                bPreAnglEnd = strKey.EndsWith(">"); // первая закрывающая скобка - в этом же тексте
                                // With bPreAnglEnd set, a later Text whose only ">" is its last
                                // character closes the key.
                                if (bPreAnglEnd)
                                {
                                    strKey = strKey.Remove(strKey.Length - 1);
                                }
                            }
                        }
                        else
                        {
                            if (bStart)
                            {
                                int posEnd = sNew.IndexOf(">>", 0);
                                // A closing ">>" was found, so the text before it completes the
                                // key. Continuing the example "Hi <<Na" followed by "me>> there",
                                // with Name = "Ann": strKey becomes "Name", the first Text is cut
                                // to "Hi ", and the queued Text elements are removed. A new Text
                                // "Ann there" is then appended to this run.
                                if (posEnd > -1)
                                {
                                    // нашли конец
                                    if (posEnd > 0)
                                    {
                                        string str = sNew.Substring(0, posEnd);
                                        strKey += str;
                                    }
                                    string strNew = ProverkaTextKey(strKey);
                                    strKey = "";
                                    // The new Text holds the value followed by whatever came after
                                    // ">>" in this Text.
                                    if (strNew != null)
                                    {
                                        sNew = sNew.Remove(0, posEnd + 2);
                                        sNew = strNew + sNew;
                                        txtList.Add(t);
                                        if (tPre != null)
                                        {
                                            tPre.Text = strPre;
                                            tPre.Space = SpaceProcessingModeValues.Preserve;
                                        }

                                        for (int i = 0; i < txtList.Count; i++)
                                        {
                                            txtList[i].Remove();
                                        }
                                        txtList.Clear();
                                        r.Append(new Text(sNew) { Space = SpaceProcessingModeValues.Preserve });
                                    }
                                    else
                                    {
                                        // For an unknown key, the pieces stay in the document as
                                        // written and only the bookkeeping is dropped.
                                        strKey = "";
                                        txtList.Clear();
                                    }
                                    bStart = false;
                                }
                                else
                                {
                                    // No ">>" is present, so a single ">" decides: one inside the
                                    // text is taken as key text, while one at the very end either
                                    // completes a pending ">" pair or starts one.
                                    int posMaybe = sNew.IndexOf(">", 0);
                                    if (posMaybe > -1)
                                    {
                                        if (posMaybe + 1 < sNew.Length)
                                        {
                                            // все не конец
                                            strKey += sNew;
                                            txtList.Add(t);
                                        }
                                        else if (bPreAnglEnd)
                                        {
                                            // The pending ">" and this trailing ">" close the key.
                                            // The replacement Text holds only the value, because
                                            // nothing follows the ">".
                                            string str = t.Text.Remove(posMaybe, 1);
                                            strKey += str;
                                            string strNew = ProverkaTextKey(strKey);
                                            strKey = "";
                                            if (strNew != null)
                                            {
                                                txtList.Add(t);
                                                if (tPre != null)
                                                {
                                                    tPre.Text = strPre;
                                                    tPre.Space = SpaceProcessingModeValues.Preserve;
                                                }

                                                for (int i = 0; i < txtList.Count; i++)
                                                {
                                                    txtList[i].Remove();
                                                }
                                                txtList.Clear();
                                                r.Append(new Text(strNew) { Space = SpaceProcessingModeValues.Preserve });
                                            }
                                            else
                                            {
                                                txtList.Clear();
                                            }
                                            bPreAnglEnd = false;
                                            bStart = false;
                                        }
                                        else
                                        {
                                            string str = sNew.Substring(0, posMaybe);
                                            strKey += str;
                                            txtList.Add(t);
                                            // A later Text ending in its only ">" will close the
                                            // key.
                                            bPreAnglEnd = true;
                                        }
                                    }
                                    else
                                    {
                                        strKey += t.Text;
                                        txtList.Add(t);
                                        // A Text with no ">" right after a single ">" breaks the
                                        // pair, so the pending key is abandoned and nothing is
                                        // removed.
                                        if (bPreAnglEnd)
                                        {
                                            bPreAnglEnd = false;
                                            bStart = false;
                                            txtList.Clear();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // This handles an opening "<<" split over Text elements: the first
                                // "<" arms bPreStart, and a second Text holding "<" turns it into
                                // a real start. Example: the Texts "<", "<", "Name", ">>" build
                                // the key "Name", and all four are replaced by one Text holding
                                // the value.
                                int posPreStart = sNew.IndexOf("<", 0);
                                if (posPreStart > -1)
                                {
                                    // Only this "<" is dropped; any other characters in this Text
                                    // are taken as key text.
                                    strKey = t.Text.Remove(posPreStart, 1);
                                    if (bPreStart)
                                    {
                                        // двойное вхождение вытаскиваем в обработку
                                        bStart = true;
                                        bPreStart = false;
                                    }
                                    else
                                    {
                                        bPreStart = true;
                                    }
                                    txtList.Add(t);
                                }
                                else
                                {
                                    if (bPreStart)
                                    {
                                        // Empty Text elements keep a pending single "<"; any other
                                        // Text without "<" cancels it.
                                        if (sNew.Length != 0)
                                        {
                                            bPreStart = false;
                                            txtList.Clear();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks TextStr up in _KeyFillData by exact, case-sensitive comparison and returns its
        /// value, or null when the key is absent. A key whose value is null also returns null and
        /// is left in place, while an empty value removes the key from the text. Requires
        /// _KeyFillData to have been set by FillDocumentEx.
        /// </summary>
        private string ProverkaTextKey(string TextStr)
        {
            string strRes = "";
            bool bChange = false;
            foreach (KeyValuePair<string, string> kvp1 in _KeyFillData)
            {
                if (TextStr == kvp1.Key)
                {
                    bChange = true;
                    strRes = kvp1.Value;
                }
            }            
            return bChange ? strRes : null; // null - значения нет
        }

    }
}
