using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using NPOI.XSSF.UserModel;

namespace NhaCungCapDuoc.Tests
{
    // The files a user hands to Form1, and a look into the files it writes.
    static class Files
    {
        public static string NewFolder()
        {
            // A fresh folder for each call, so files written by one test never meet those of
            // another.
            var folder = Path.Combine(Path.GetTempPath(), "dm_medicinebill-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        // a template: one paragraph a line, "~" where Word would have split the text into another run
        public static string Template(string folder, params string[] lines)
        {
            var path = Path.Combine(folder, "template.docx");
            using (var document = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
            {
                // Each "~"-separated part becomes its own Run, so a placeholder can be split
                // across runs. Preserve keeps the leading and trailing spaces that Word would
                // otherwise drop.
                document.AddMainDocumentPart().Document = new Document(new Body(lines.Select(line =>
                    new Paragraph(line.Split('~').Select(part => new Run(new Text(part) { Space = SpaceProcessingModeValues.Preserve }))))));
            }
            return path;
        }

        // sheets of rows of cells: a row or cell that is null is left out, as Excel leaves out an empty one
        public static string Workbook(string folder, string name, params object[][][] sheets)
        {
            var workbook = new XSSFWorkbook();
            foreach (var rows in sheets)
            {
                var sheet = workbook.CreateSheet();
                for (int r = 0; r < rows.Length; r++)
                {
                    // A null row creates no row at all, so reading that index gives no row rather
                    // than an empty one.
                    if (rows[r] == null)
                        continue;
                    var row = sheet.CreateRow(r);
                    for (int c = 0; c < rows[r].Length; c++)
                    {
                        if (rows[r][c] != null)
                            Excel.setCellValue(row.CreateCell(c), rows[r][c]);
                    }
                }
            }
            var path = Path.Combine(folder, name);
            using (var file = File.Create(path))
                workbook.Write(file);
            return path;
        }

        /// <summary>
        /// Opened read-only, so looking into a written file cannot change it.
        /// </summary>
        public static WordprocessingDocument Open(string path) => WordprocessingDocument.Open(path, false);

        /// <summary>
        /// Runs are joined with nothing between them, and each Break reads as "\n". A paragraph
        /// split by line breaks therefore comes back as one string.
        /// </summary>
        public static string[] Paragraphs(this WordprocessingDocument document) =>
            document.MainDocumentPart.Document.Body.Elements<Paragraph>().Select(p => string.Concat(p.Descendants().Select(e => e is Break ? "\n" : e is Text t ? t.Text : ""))).ToArray();

        public static string[][] Rows(this Table table) =>
            table.Elements<TableRow>().Select(r => r.Elements<TableCell>().Select(c => c.InnerText).ToArray()).ToArray();
    }
}
