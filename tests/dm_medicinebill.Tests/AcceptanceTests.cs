/*
 * Runs Form1's monthly acceptance export end to end against seeded databases, and checks the money
 * formatting helpers. Each test instance first deletes and then inserts its own rows into the HIS
 * database, with ids from 900001, plus one annex in the duoc database; Dispose removes them again.
 * A test types a month and year, queues the template and folder answers, and clicks button5. It
 * then compares the messages after the startup one, and the .docx files written, with totals
 * traced from that seed data.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using DocumentFormat.OpenXml.Wordprocessing;
using Xunit;

namespace NhaCungCapDuoc.Tests
{
    // The month's acceptance records: the HIS database holds the test's own bills, served by the API 115 stand-in.
    public class AcceptanceTests : IDisposable
    {
        /// <summary>
        /// Parent decision number. Its annexes are stored as this number plus '|bổ sung|' and a
        /// number, which the documents show as 02, 03 and 04.
        /// </summary>
        const string Decision = "1234/QĐ-BV";

        public AcceptanceTests()
        {
            // Clears whatever an earlier run that stopped before Dispose may have left, so the
            // inserts meet no earlier test rows.
            Dispose();
            // The API 115 service keeps only bills of type 7 and status 4, so bill 900005 drops
            // out. Bill 900003 has 120 ordered but 100 finished, and 100 is the quantity that gets
            // priced. Bill 900006 falls in April under '9999/QĐ|bổ sung|01', whose parent
            // '9999/QĐ' has no row.
            Db.Execute("privetix", @"
                insert into tb_nhacungcap values
                    (900001, 'Công ty Dược A', 'Hà Nội', '0101', '0241', 'Nguyễn Văn A|Giám đốc|Giấy ủy quyền số 5', 'a@a.vn', '111', 'Vietcombank'),
                    (900002, 'Công ty Dược B', 'Huế', '0202', '0242', 'Trần B|Phó giám đốc', 'b@b.vn', '222', 'BIDV');
                insert into tb_medicine values
                    (900001, 'Paracetamol', 'Viên', '500mg', '', 'Paracetamol', 'Hộp 10 vỉ', 'Dược Hậu Giang', 'Việt Nam'),
                    (900002, 'Amoxicillin', 'Viên', '250mg', '', 'Amoxicillin', 'Hộp 10 vỉ', 'Sandoz', 'Áo');
                insert into tb_quyetdinhthau values
                    (@Decision, 900001, '2034-12-01', '2035-01-01', '2035-12-31', 'HĐ-A', 100000000),
                    (@Decision, 900002, '2034-12-01', '2035-01-01', '2035-12-31', 'HĐ-B', 50000000),
                    (@Decision || '|bổ sung|02', 900001, '2035-02-10', '2035-02-10', '2035-12-31', 'HĐ-A', 10000000),
                    (@Decision || '|bổ sung|03', 900002, '2035-02-20', '2035-02-20', '2035-12-31', 'HĐ-B', 5000000),
                    (@Decision || '|bổ sung|04', 900002, '2035-03-01', '2035-03-01', '2035-12-31', 'HĐ-B', 1000000),
                    ('9999/QĐ|bổ sung|01', 900002, '2035-03-01', '2035-03-01', '2035-12-31', 'HĐ-C', 1000);
                insert into tb_medicinebill values
                    (900001, 7, 4, 900001, 'HĐ0000', '2035-01-15'), (900002, 7, 4, 900001, 'HĐ0001', '2035-03-05'),
                    (900003, 7, 4, 900001, 'HĐ0002', '2035-03-20'), (900004, 7, 4, 900002, 'HĐ0003', '2035-03-10'),
                    (900005, 7, 1, 900002, 'HĐ0004', '2035-03-11'), (900006, 7, 4, 900002, 'HĐ0005', '2035-04-02');
                insert into tb_medicinedata (medicinebillid, medicineid, quyetdinhtrungthau, soluong, finish_soluong, medicine_gia) values
                    (900001, 900001, @Decision, 100, 100, 1000),
                    (900002, 900001, @Decision, 200, 200, 1000), (900002, 900002, @Decision || '|bổ sung|02', 50, 50, 2000),
                    (900003, 900001, @Decision, 120, 100, 1000), (900004, 900002, @Decision || '|bổ sung|03', 30, 30, 2000),
                    (900005, 900002, @Decision, 99, 99, 2000), (900006, 900001, '9999/QĐ|bổ sung|01', 1, 1, 1000);", new { Decision });
            // An annex known only to the duoc database. Its 5.000 line plus January's 100 × 1.000
            // gives supplier A's earlier total of 105.000, and PL-07 is listed in both documents.
            Db.Execute("duoc", @"insert into tb_phuluc (phuluctypeid, phuluctypeshow, quyetdinh, phulucso, ngayquyetdinh, nhacungcapehcid)
                values (1, true, @Decision, 'PL-07', 20350215, 900001);
                insert into tb_phulucdetal (phulucid, thanhtien) select phulucid, 5000 from tb_phuluc where quyetdinh = @Decision;", new { Decision });
        }

        public void Dispose()
        {
            // Deletes bill lines before bills and annex lines before annexes, limited to the
            // test's id range and decision.
            Db.Execute("privetix", @"delete from tb_medicinedata where medicinebillid >= 900000; delete from tb_medicinebill where medicinebillid >= 900000;
                delete from tb_quyetdinhthau where medicine_nhacungcapid >= 900000; delete from tb_medicine where medicineid >= 900000;
                delete from tb_nhacungcap where medicine_nhacungcapid >= 900000;");
            Db.Execute("duoc", @"delete from tb_phulucdetal where phulucid in (select phulucid from tb_phuluc where quyetdinh = @Decision);
                delete from tb_phuluc where quyetdinh = @Decision;", new { Decision });
        }

        /// <summary>
        /// '~' splits [$hop~dongso] and [$tong~tienkynaybangchu] into two runs each, so the
        /// expected text proves that placeholders are replaced across runs.
        /// </summary>
        static string Template(string folder) => Files.Template(folder,
            "[$quyetdinhthau] ngày [$ngayquyetdinhthau]; hợp đồng [$hop~dongso] [$vaphuluc][$phuluchopdong]",
            "[$ngaycuoithang]: [$tencongty] ([$tencongtyuppper]), [$dienthoai], [$diachi], [$masothue], [$taikhoannganhang]",
            "[$daidien], [$chucvu], [$giayuyquyen]; tháng [$thang]/[$nam]",
            "[$tongtien] ([$tongtienbangchu]); [$tongtienkytruoc]; [$tongtienkynay] ([$tong~tienkynaybangchu])",
            "[table1$]", "[table2$]");

        static User Export(string month, string year)
        {
            var user = new User();
            user.Type("txtThang", month);
            user.Type("txtNam", year);
            return user;
        }

        [Fact]
        public void AcceptanceRecordsAreWrittenOneASupplierAndDecision()
        {
            var folder = Files.NewFolder();
            var output = Directory.CreateDirectory(Path.Combine(folder, "out")).FullName;
            using (var user = Export("3", "2035").ChooseFile(Template(folder)).ChooseFolder(output))
            {
                user.Click("button5");
                // Skip(1) drops the startup count. The 4 is the service's March lines: two from
                // bill 900002 and one each from 900003 and 900004.
                Assert.Equal(new[] { "4", "3 - 2" }, user.Messages.Skip(1));
            }

            // One document per supplier and parent decision, with '/' in the number turned into
            // '-'. A's annex-02 line joins A's decision document.
            Assert.Equal(new[] { "0 - 900001 Công ty Dược A - 1234-QĐ-BV.docx", "1 - 900002 Công ty Dược B - 1234-QĐ-BV.docx" },
                Directory.GetFiles(output).Select(Path.GetFileName).OrderBy(n => n));
            using (var document = Files.Open(Path.Combine(output, "0 - 900001 Công ty Dược A - 1234-QĐ-BV.docx")))
            {
                // Supplier A: 100.000.000 plus annex 02's 10.000.000 gives 110.000.000. This
                // period is 200 × 1.000 + 50 × 2.000 + 100 × 1.000 = 400.000. The representative
                // value splits on '|' into name, position and authorisation, and the last day of
                // March heads the second line.
                Assert.Equal(new[] {
                    "1234/QĐ-BV ngày 01/12/2034; hợp đồng HĐ-A (Và phụ lục)\n- Căn cứ phụ lục bổ sung hợp đồng số:02/PLHĐ  ngày 10 tháng 2 năm 2035\n- Căn cứ phụ lục bổ sung hợp đồng số:PL-07/PLHĐ  ngày 15 tháng 02 năm 2035",
                    "Ngày 31 tháng 03 năm 2035: Công ty Dược A (CÔNG TY DƯỢC A), 0241, Hà Nội, 0101, 111 tại Vietcombank",
                    "Nguyễn Văn A, Giám đốc, Giấy ủy quyền số 5; tháng 03/2035",
                    "110.000.000 (Một trăm mười triệu đồng); 105.000; 400.000 (Bốn trăm nghìn đồng)" }, document.Paragraphs());
                var tables = document.MainDocumentPart.Document.Body.Elements<Table>().Select(t => t.Rows().Select(r => string.Join("|", r)).ToArray()).ToArray();
                Assert.Equal(new[] { "STT|Tên hàng hóa trúng thầu|Cơ sở sản xuất - nước sản xuất|ĐVT|Số lượng|Đơn giá trúng thầu|Thành tiền (VNĐ)",
                    "1|Paracetamol|Dược Hậu Giang - Việt Nam|Viên|300|1.000|300.000", "2|Amoxicillin|Sandoz - Áo|Viên|50|2.000|100.000", "Tổng:|400.000" }, tables[0]);
                Assert.Equal(new[] { "STT|Số hóa đơn|Ngày hóa đơn|Thành tiền", "1|HĐ0001|05/03/2035|300.000", "2|HĐ0002|20/03/2035|100.000", "Tổng:|400.000" }, tables[1]);
            }
            using (var document = Files.Open(Path.Combine(output, "1 - 900002 Công ty Dược B - 1234-QĐ-BV.docx")))
            {
                // its only line stands under an annex: the parent comes from /traluyke, the other annex from /traluyke with "|%"
                var paragraphs = document.Paragraphs();
                // B's only March line stands under annex 03, yet the parent HĐ-B heading and annex
                // 04 both appear. So does PL-07, although its row names supplier 900001.
                Assert.Equal("1234/QĐ-BV ngày 01/12/2034; hợp đồng HĐ-B (Và phụ lục)\n- Căn cứ phụ lục bổ sung hợp đồng số:03/PLHĐ  ngày 20 tháng 2 năm 2035\n- Căn cứ phụ lục bổ sung hợp đồng số:04/PLHĐ  ngày 1 tháng 3 năm 2035\n- Căn cứ phụ lục bổ sung hợp đồng số:PL-07/PLHĐ  ngày 15 tháng 02 năm 2035", paragraphs[0]);
                Assert.Equal("Trần B, Phó giám đốc, ; tháng 03/2035", paragraphs[2]);
                // 50.000.000 + 5.000.000 + 1.000.000. B has no earlier accepted bill, which gives
                // 0, and this period is 30 × 2.000.
                Assert.Equal("56.000.000 (Năm mươi sáu triệu đồng); 0; 60.000 (Sáu mươi nghìn đồng)", paragraphs[3]);
            }
        }

        [Fact]
        public void ABadMonthOrAnUnknownParentDecisionWritesNothing()
        {
            using (var user = Export("13", "2035"))
            {
                user.Click("button5");
                Assert.Equal(new[] { "Tháng Năm sai!!!" }, user.Messages.Skip(1));
            }
            var folder = Files.NewFolder();
            // April holds one line, bill 900006. Its parent '9999/QĐ' is missing, so the message
            // names the annex, its expiry and the supplier, and no document is written.
            using (var user = Export("4", "2035").ChooseFile(Template(folder)))
            {
                user.Click("button5");
                Assert.Equal(new[] { "1", "Không tìm được qđ gốc 9999/QĐ|bổ sung|01 - hết hạn: 31/12/2035 - (900002)Công ty Dược B " }, user.Messages.Skip(1));
            }
            Assert.Equal(new[] { "template.docx" }, Directory.GetFiles(folder).Select(Path.GetFileName));
            using (var user = Export("3", "2035"))
            {
                user.Click("button5"); // the template's dialog cancelled
                // The line count appears before the template dialog, and nothing else is shown
                // after the cancel.
                Assert.Equal(new[] { "4" }, user.Messages.Skip(1));
            }
            // the HIS database refuses Form1's running-total query
            var output = Directory.CreateDirectory(Path.Combine(folder, "out")).FullName;
            var his = ConfigurationManager.ConnectionStrings["privetix"];
            // Connection strings read from configuration are read-only and throw when set.
            // Clearing ConfigurationElement's private readOnly flag lets the test aim the HIS
            // connection at port 1, which fails within the one-second timeout.
            var readOnly = typeof(ConfigurationElement).GetField("readOnly", BindingFlags.Instance | BindingFlags.NonPublic);
            var connectionString = his.ConnectionString;
            readOnly.SetValue(his, false);
            his.ConnectionString = "Host=localhost;Port=1;Database=privetix;User Id=report_user;Password=report_user;Timeout=1";
            try
            {
                using (var user = Export("3", "2035").ChooseFile(Template(folder)).ChooseFolder(output))
                {
                    user.Click("button5");
                    Assert.Equal(3, user.Messages.Skip(1).Count());
                }
            }
            finally
            {
                // Restored in finally, so a failed assertion does not leave later tests on the
                // dead port.
                his.ConnectionString = connectionString;
            }
            Assert.Empty(Directory.GetFiles(output));
        }

        [Fact]
        public void MonneyWritesAmountsInFiguresAndWords()
        {
            Assert.Equal("1.234.567", Monney.Amount(1234567));
            // Thousands take '.', decimals take ',', and a whole double shows no decimals.
            Assert.Equal("1.250,5", Monney.Amount(1250.5));
            Assert.Equal("1.000", Monney.Amount(1000.0));
            Assert.Equal("-1.234.567", Monney.Amount(-1234567));
            // Words follow Vietnamese reading: 'mốt' and 'tư' for a final 1 or 4 after 'mươi',
            // 'lăm' for a final 5 after 'mười' or 'mươi', 'linh' for an empty tens place, and
            // empty groups skipped, as in 1.002.000.000. The first letter is capitalised and
            // 'đồng' ends the text.
            Assert.Equal("Mười đồng", Monney.AmountInWords(10));
            Assert.Equal("Hai mươi mốt đồng", Monney.AmountInWords(21));
            Assert.Equal("Ba trăm hai mươi tư nghìn đồng", Monney.AmountInWords(324000));
            Assert.Equal("Một tỷ hai triệu đồng", Monney.AmountInWords(1002000000));
            // chuyenChu gives the figure with ' đ', then the words.
            Assert.Equal(new[] { "1.500.000 đ", "Một triệu năm trăm nghìn đồng" }, Monney.chuyenChu(1500000));
            Assert.Equal("Một trăm linh năm đồng", Monney.AmountInWords(105));
            Assert.Equal("Một triệu một trăm linh năm nghìn hai mươi lăm đồng", Monney.AmountInWords(1105025));
            Assert.Equal("Mười lăm đồng", Monney.AmountInWords(15));
            Assert.Equal(new[] { "205.015 đ", "Hai trăm linh năm nghìn mười lăm đồng" }, Monney.chuyenChu(205015));
        }
    }
}
