// Stand-in for ComponentOne's C1.WPF.Excel (C1XLBook and the members BMTModel calls).
// The book is kept in memory and written as a real .xlsx through ClosedXML.
using System;
using System.Collections.Generic;
using System.IO;
using ClosedXML.Excel;

namespace C1.WPF.Excel
{
    public enum FileFormat { OpenXml }

    public enum XLAlignHorzEnum { General, Left, Center, Right }

    public class XLFont
    {
        public XLFont(string fontName, float fontSize)
        {
            FontName = fontName;
            FontSize = fontSize;
        }

        public string FontName { get; }
        public float FontSize { get; }
    }

    public class XLStyle
    {
        public XLStyle(C1XLBook book) { }

        public XLFont Font { get; set; }
        public XLAlignHorzEnum AlignHorz { get; set; }
        public string Format { get; set; }
    }

    public class XLCell
    {
        public XLStyle Style { get; set; }
        public object Value { get; set; }
    }

    public class XLColumn
    {
        /// <summary>Width in twips.</summary>
        public int Width { get; set; }
    }

    public class XLColumnCollection
    {
        private readonly Dictionary<int, XLColumn> columns = new Dictionary<int, XLColumn>();

        public XLColumn this[int index]
        {
            get
            {
                if (!columns.TryGetValue(index, out var column))
                {
                    column = new XLColumn();
                    columns[index] = column;
                }
                return column;
            }
        }

        internal IEnumerable<KeyValuePair<int, XLColumn>> All => columns;
    }

    public class XLSheet
    {
        internal readonly Dictionary<(int Row, int Col), XLCell> Cells = new Dictionary<(int, int), XLCell>();

        internal XLSheet(C1XLBook book, string name)
        {
            Book = book;
            Name = name;
        }

        public C1XLBook Book { get; }
        public string Name { get; set; }
        public XLColumnCollection Columns { get; } = new XLColumnCollection();

        public XLCell this[int row, int col]
        {
            get
            {
                if (!Cells.TryGetValue((row, col), out var cell))
                {
                    cell = new XLCell();
                    Cells[(row, col)] = cell;
                }
                return cell;
            }
        }
    }

    public class XLSheetCollection
    {
        private readonly C1XLBook book;
        private readonly List<XLSheet> sheets = new List<XLSheet>();

        internal XLSheetCollection(C1XLBook book)
        {
            this.book = book;
        }

        public int Count => sheets.Count;
        public XLSheet this[int index] => sheets[index];

        public XLSheet Add()
        {
            var sheet = new XLSheet(book, "Sheet" + (sheets.Count + 1));
            sheets.Add(sheet);
            return sheet;
        }

        internal IEnumerable<XLSheet> All => sheets;
    }

    public class C1XLBook
    {
        public C1XLBook()
        {
            Sheets = new XLSheetCollection(this);
            Sheets.Add();
        }

        public XLSheetCollection Sheets { get; }

        public void Save(string fileName, FileFormat format)
        {
            using (var workbook = new XLWorkbook())
            {
                foreach (var sheet in Sheets.All)
                {
                    var target = workbook.Worksheets.Add(sheet.Name);
                    foreach (var column in sheet.Columns.All)
                    {
                        // 1 character of the default font is about 1440 / 10 / 12 twips wide.
                        target.Column(column.Key + 1).Width = column.Value.Width / 120.0;
                    }
                    foreach (var entry in sheet.Cells)
                    {
                        var cell = target.Cell(entry.Key.Row + 1, entry.Key.Col + 1);
                        SetValue(cell, entry.Value.Value);
                        var style = entry.Value.Style;
                        if (style == null)
                        {
                            continue;
                        }
                        if (style.Font != null)
                        {
                            cell.Style.Font.FontName = style.Font.FontName;
                            cell.Style.Font.FontSize = style.Font.FontSize;
                        }
                        if (!string.IsNullOrEmpty(style.Format))
                        {
                            cell.Style.NumberFormat.Format = style.Format;
                        }
                        switch (style.AlignHorz)
                        {
                            case XLAlignHorzEnum.Left: cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left; break;
                            case XLAlignHorzEnum.Center: cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; break;
                            case XLAlignHorzEnum.Right: cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right; break;
                        }
                    }
                }
                // Through a file stream, because SaveAs(fileName) would create a missing folder
                // where a file write throws DirectoryNotFoundException.
                using (var stream = new FileStream(fileName, FileMode.Create))
                {
                    workbook.SaveAs(stream);
                }
            }
        }

        private static void SetValue(IXLCell cell, object value)
        {
            switch (value)
            {
                case null: break;
                case string text: cell.SetValue(text); break;
                case decimal number: cell.SetValue(number); break;
                case double number: cell.SetValue(number); break;
                case int number: cell.SetValue(number); break;
                case long number: cell.SetValue(number); break;
                case DateTime date: cell.SetValue(date); break;
                // A value of any other type, such as bool, is stored as its ToString text in this
                // stub, whereas C1XLBook stores a bool as a boolean cell.
                default: cell.SetValue(value.ToString()); break;
            }
        }
    }
}
