// Stand-in for Spire.Doc (no registry serves it here): only the members Form1 calls,
// reading, editing and writing .docx files through DocumentFormat.OpenXml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Spire.Doc.Documents;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Spire.Doc
{
    public enum CellWidthType { Point }

    public class Document
    {
        WordprocessingDocument package;

        public Document()
        {
            package = WordprocessingDocument.Create(new MemoryStream(), WordprocessingDocumentType.Document);
            package.AddMainDocumentPart().Document = new W.Document(new W.Body());
        }

        Document(WordprocessingDocument package)
        {
            this.package = package;
        }

        W.Body Body => package.MainDocumentPart.Document.Body;

        /// <summary>
        /// Every document here has a single section wrapping the whole body, and each read builds a
        /// new Section object, whereas Spire.Doc keeps one section per section of the document.
        /// </summary>
        public Section[] Sections => new[] { new Section(Body) };

        public void LoadFromFile(string fileName)
        {
            var stream = new MemoryStream();
            using (var file = File.OpenRead(fileName))
                file.CopyTo(stream);
            package.Dispose();
            package = WordprocessingDocument.Open(stream, true);
        }

        public void SaveToFile(string fileName)
        {
            // a cell must hold a paragraph, even one that nothing was written into
            foreach (var cell in Body.Descendants<W.TableCell>().Where(c => !c.Elements<W.Paragraph>().Any()).ToList())
                cell.Append(new W.Paragraph());
            using (package.Clone(fileName)) { }
        }

        public Document Clone() => new Document((WordprocessingDocument)package.Clone());

        public TextSelection FindString(string matchString, bool caseSensitive, bool wholeWord)
        {
            return Body.Descendants<W.Paragraph>()
                .Select(p => TextSelection.Find(p, matchString, caseSensitive, wholeWord, 0))
                .FirstOrDefault(s => s != null);
        }

        public void ReplaceInLine(string matchString, string newValue, bool caseSensitive, bool wholeWord)
        {
            foreach (var paragraph in Body.Descendants<W.Paragraph>().ToList())
            {
                TextSelection selection;
                for (int from = 0; (selection = TextSelection.Find(paragraph, matchString, caseSensitive, wholeWord, from)) != null;)
                    from = selection.Replace(newValue);
            }
        }
    }

    public abstract class DocumentObject
    {
        internal OpenXmlElement Element;
    }

    public class Section
    {
        readonly W.Body body;

        internal Section(W.Body body)
        {
            this.body = body;
        }

        public List<Table> Tables => body.Elements<W.Table>().Select(t => new Table(t)).ToList();

        // the table enters the body where Body.ChildObjects.Insert puts it
        public Table AddTable(bool showBorder)
        {
            var properties = new W.TableProperties(new W.TableWidth { Width = "5000", Type = W.TableWidthUnitValues.Pct });
            if (showBorder)
                properties.TableBorders = new W.TableBorders(Line<W.TopBorder>(), Line<W.LeftBorder>(), Line<W.BottomBorder>(),
                    Line<W.RightBorder>(), Line<W.InsideHorizontalBorder>(), Line<W.InsideVerticalBorder>());
            // The returned table is not yet placed in any body, unlike Spire.Doc, where AddTable
            // already appends it to the section's body.
            return new Table(new W.Table(properties, new W.TableGrid()));
        }

        static T Line<T>() where T : W.BorderType, new() => new T { Val = W.BorderValues.Single, Size = 4 };
    }

    public class Body
    {
        readonly OpenXmlCompositeElement element;

        internal Body(OpenXmlCompositeElement element)
        {
            this.element = element;
        }

        public DocumentObjectCollection ChildObjects => new DocumentObjectCollection(element);
    }

    public class DocumentObjectCollection
    {
        readonly OpenXmlCompositeElement owner;

        internal DocumentObjectCollection(OpenXmlCompositeElement owner)
        {
            this.owner = owner;
        }

        public int IndexOf(DocumentObject item) => owner.ChildElements.ToList().IndexOf(item.Element);

        public void Remove(DocumentObject item) => item.Element.Remove();

        public void Insert(int index, DocumentObject item) => owner.InsertAt(item.Element, index);
    }

    public class Table : DocumentObject
    {
        // width of the text between the margins of an A4 page, in twentieths of a point
        const int TextWidth = 9638;

        internal Table(W.Table table)
        {
            Element = table;
        }

        W.Table Tbl => (W.Table)Element;

        public List<TableRow> Rows => Tbl.Elements<W.TableRow>().Select(r => new TableRow(r)).ToList();

        public TableRow FirstRow => Rows[0];

        public void ResetCells(int rowsNum, int columnsNum)
        {
            Tbl.RemoveAllChildren<W.TableRow>();
            Tbl.ReplaceChild(new W.TableGrid(Enumerable.Range(0, columnsNum)
                .Select(_ => new W.GridColumn { Width = (TextWidth / columnsNum).ToString() })), Tbl.GetFirstChild<W.TableGrid>());
            for (int r = 0; r < rowsNum; r++)
                Tbl.Append(new W.TableRow(Enumerable.Range(0, columnsNum).Select(_ => new W.TableCell())));
        }

        // the first cell spans the columns of the others; Cells[i] still finds the cell that covers column i
        public void ApplyHorizontalMerge(int rowIndex, int startCellIndex, int endCellIndex)
        {
            var cells = Rows[rowIndex].Cells;
            var merged = cells.Skip(startCellIndex).Take(endCellIndex - startCellIndex + 1).Select(c => c.Tc).Distinct().ToList();
            foreach (var cell in merged.Skip(1))
                cell.Remove();
            cells[startCellIndex].Properties.GridSpan = new W.GridSpan { Val = endCellIndex - startCellIndex + 1 };
        }
    }

    public class TableRow
    {
        readonly W.TableRow row;

        internal TableRow(W.TableRow row)
        {
            this.row = row;
        }

        W.TableRowProperties Properties => row.TableRowProperties ?? (row.TableRowProperties = new W.TableRowProperties());

        public float Height
        {
            set
            {
                Properties.RemoveAllChildren<W.TableRowHeight>();
                Properties.Append(new W.TableRowHeight { Val = (uint)(value * 20), HeightType = W.HeightRuleValues.AtLeast });
            }
        }

        public bool IsHeader
        {
            set
            {
                Properties.RemoveAllChildren<W.TableHeader>();
                if (value)
                    Properties.Append(new W.TableHeader());
            }
        }

        // one entry a column of the grid: a cell spanning several columns stands at each of them
        public List<TableCell> Cells => row.Elements<W.TableCell>()
            .SelectMany(c => Enumerable.Repeat(new TableCell(c), c.TableCellProperties?.GridSpan?.Val?.Value ?? 1)).ToList();
    }

    public class TableCell
    {
        internal readonly W.TableCell Tc;

        internal TableCell(W.TableCell cell)
        {
            Tc = cell;
        }

        internal W.TableCellProperties Properties => Tc.TableCellProperties ?? (Tc.TableCellProperties = new W.TableCellProperties());

        public CellFormat CellFormat => new CellFormat(this);

        public Paragraph AddParagraph() => new Paragraph(Tc.AppendChild(new W.Paragraph()));

        /// <summary>
        /// The width type is ignored and the width is always read as points, stored in twentieths
        /// of a point, whereas Spire.Doc reads the width by the type given.
        /// </summary>
        public void SetCellWidth(float width, CellWidthType widthType)
        {
            Properties.TableCellWidth = new W.TableCellWidth { Width = ((int)(width * 20)).ToString(), Type = W.TableWidthUnitValues.Dxa };
        }
    }

    public class CellFormat
    {
        readonly TableCell cell;

        internal CellFormat(TableCell cell)
        {
            this.cell = cell;
        }

        /// <summary>
        /// Whatever value is set, the cell is centred vertically, while Spire.Doc applies the
        /// alignment that is given; this stub also has no getter for it.
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            set { cell.Properties.TableCellVerticalAlignment = new W.TableCellVerticalAlignment { Val = W.TableVerticalAlignmentValues.Center }; }
        }
    }
}
