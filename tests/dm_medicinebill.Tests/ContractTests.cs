/*
 * Checks Form1's contract export and the Excel cell readers. The contract test builds a split-run
 * Word template, a goods workbook and supplier workbooks, clicks through Form1, and inspects the
 * documents written for each supplier code.
 */
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Wordprocessing;
using NPOI.XSSF.UserModel;
using Xunit;

namespace NhaCungCapDuoc.Tests
{
    public class ContractTests
    {
        static readonly string[] Codes = { "TEN_THUOC", "TEN_HOAT_CHAT", "HAM_LUONG", "DUONG_DUNG", "NHOM_THUOC", "SO_DANGKY", "CO_SO_SX", "NUOC_SX", "DON_VI_TINH", "SO_LUONG", "DON_GIA_THAU", "THANH_TIEN", "MA_NHA_THAU", "DANG_BAO_CHE" };

        /// <summary>
        /// One goods row: the amount is quantity × price, and the last-but-one cell ties the row to
        /// a supplier code.
        /// </summary>
        static object[] Drug(string name, double quantity, double price, string supplier) =>
            new object[] { name, "hoạt chất " + name, "500mg", "Uống", "N1", "VD-" + name, "Công ty SX", "Việt Nam", "Viên", quantity, price, quantity * price, supplier, "Viên nén" };

        [Fact]
        public void ContractsAreWrittenOneASupplierWithItsGoods()
        {
            var folder = Files.NewFolder();
            var template = Files.Template(folder, "Hợp đồng số {SO_~HD} ngày {NGAY}", "Bên B: {TEN_~NCC}, địa chỉ: {DIA_CHI}", "[table$]", "Hết");
            // Seven null rows put the header on row index 7. Other's code, NT09, has no supplier,
            // so no document carries it.
            var goods = Files.Workbook(folder, "goods.xlsx", new object[7][].Concat(new[] { Codes,
                Drug("Paracetamol", 100, 1250.5, "NT01"), Drug("Amoxicillin", 2000, 3000, "NT01"), Drug("Vitamin C", 10, 500, "NT02"), Drug("Other", 1, 1, "NT09") }).ToArray());
            // On sheet one, row 1 lists file name, supplier code, then placeholders filled per
            // supplier; the NT02 row has no file name and a numeric address. On sheet two, row 2
            // fills placeholders shared by every document, including an empty GHI_CHU.
            var suppliers = Files.Workbook(folder, "suppliers.xlsx",
                new[] { null, new object[] { "NameFile", "mancc", "{TEN_NCC}", "{DIA_CHI}" },
                    new object[] { "HĐ Công ty A/B", "NT01", "Công ty A", "Hà Nội" },
                    new object[] { null, "NT02", "Công ty C", 123 } },
                new[] { null, new object[] { "{SO_HD}", "{GHI_CHU}", "{NGAY}" }, new object[] { "12/2025/HĐ-BV", null, "01/12/2025" } });
            var otherSuppliers = Files.Workbook(folder, "other.xlsx",
                new[] { null, new object[] { "NameFile", "mancc" }, new object[] { "HĐ Công ty C", "NT02" } },
                new[] { null, new object[] { "{SO_HD}" }, new object[] { "13/2025/HĐ-BV" } });
            var output = Directory.CreateDirectory(Path.Combine(folder, "out")).FullName;
            var otherOutput = Directory.CreateDirectory(Path.Combine(folder, "other")).FullName;

            using (var user = new User())
            {
                // each list chosen twice, as a user who picked it again; then another suppliers list, written elsewhere
                user.ChooseFile(template).ChooseFile(goods).ChooseFile(goods).ChooseFile(suppliers).ChooseFile(suppliers).ChooseFolder(output)
                    .ChooseFile(otherSuppliers).ChooseFolder(otherOutput);
                // The eight queued answers match the clicks one to one: template, goods twice,
                // suppliers twice, a folder for button1, then the other list and its folder.
                user.Click("button2");
                user.Click("button3");
                user.Click("button3");
                user.Click("button4");
                user.Click("button4");
                user.Click("button1");
                user.Click("button4");
                user.Click("button1");
            }

            // A/B becomes A-B in the file name, the row with no name gets 'Unknow (2)', and the
            // other list writes only to its own folder.
            Assert.Equal(new[] { "HĐ Công ty A-B.docx", "Unknow (2).docx" }, Directory.GetFiles(output).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(new[] { "HĐ Công ty C.docx" }, Directory.GetFiles(otherOutput).Select(Path.GetFileName));
            using (var document = Files.Open(Path.Combine(output, "HĐ Công ty A-B.docx")))
            {
                Assert.Equal(new[] { "Hợp đồng số 12/2025/HĐ-BV ngày 01/12/2025", "Bên B: Công ty A, địa chỉ: Hà Nội", "Hết" }, document.Paragraphs());
                var rows = document.MainDocumentPart.Document.Body.Elements<Table>().Single().Rows();
                // The header order differs from Codes: Dạng bào chế moves up, maker and country
                // share a cell, and the supplier code is left out.
                Assert.Equal(new[] { "STT", "Tên thuốc", "Tên hoạt chất", "Nồng độ, hàm lượng", "Đường dùng", "Dạng bào chế", "Nhóm thuốc", "Số đăng ký", "Cơ sở sản xuất - Nước sản xuất", "Đơn vị tính", "Số lượng", "Đơn giá trúng thầu", "Thành tiền" }, rows[0]);
                // There are two goods rows, not four, so choosing the same lists again did not add
                // them twice. 100 × 1.250,5 = 125.050 and 2000 × 3.000 = 6.000.000, with
                // quantities left unformatted.
                Assert.Equal(new[] { "1|Paracetamol|hoạt chất Paracetamol|500mg|Uống|Viên nén|N1|VD-Paracetamol|Công ty SX - Việt Nam|Viên|100|1.250,5|125.050", "2|Amoxicillin|hoạt chất Amoxicillin|500mg|Uống|Viên nén|N1|VD-Amoxicillin|Công ty SX - Việt Nam|Viên|2000|3.000|6.000.000" },
                    rows.Skip(1).Select(r => string.Join("|", r)));
            }
            using (var document = Files.Open(Path.Combine(output, "Unknow (2).docx")))
            {
                Assert.Equal("Bên B: Công ty C, địa chỉ: 123", document.Paragraphs()[1]);
                Assert.Equal("Vitamin C", document.MainDocumentPart.Document.Body.Elements<Table>().Single().Rows()[1][1]);
            }
        }

        [Fact]
        public void ExcelReadsCodesNumbersAndBlanks()
        {
            var sheet = new XSSFWorkbook().CreateSheet();
            var header = sheet.CreateRow(0);
            header.CreateCell(0).SetCellValue("TEN_THUOC");
            header.CreateCell(2).SetCellValue("SO_LUONG");
            var row = sheet.CreateRow(1);
            row.CreateCell(0).SetCellValue("Paracetamol");
            row.CreateCell(1);
            row.CreateCell(2).SetCellValue("1250");
            row.CreateCell(3).SetCellValue(12.5);
            row.CreateCell(4).SetCellFormula("D2*2");
            // Evaluates D2*2 so the cell holds a result, 25, for the readers.
            XSSFFormulaEvaluator.EvaluateAllFormulaCells(sheet.Workbook);

            // getIndex trims the name and gives -1 for a missing code, and index -1 reads as "" or
            // 0. The text '1250' parses to 1250, while other text and blanks give 0.
            Assert.Equal(2, Excel.getIndex(header, "SO_LUONG "));
            Assert.Equal(-1, Excel.getIndex(header, "DON_GIA_THAU"));
            Assert.Equal("", Excel.getCellString(row, Excel.getIndex(header, "DON_GIA_THAU")));
            Assert.Equal(0, Excel.getCellNumber(row, -1));
            Assert.Equal(1250, Excel.getCellNumber(row, 2));
            Assert.Equal(0, Excel.getCellNumber(row, 0));
            // The decimal separator follows the current culture, hence the Replace.
            Assert.Equal("12.5", Excel.getCellString(row, 3).Replace(',', '.'));
            Assert.Equal("", Excel.getCellString(row, 1));
            Assert.Equal(0, Excel.getCellNumber(row, 1));
            Assert.Equal(25, Excel.getCellNumber(row, 4));
            Assert.Equal("25", Excel.getCellString(row, 4));
        }
    }
}
