/*
 * Fills Word templates with Spire.Doc and saves one document per record. The Excel flow fills the
 * loaded template once for each row of an Excel sheet and can insert a per-supplier drug table
 * read from a second workbook. The acceptance flow takes a month and year, reads bill lines from
 * an HTTP API and running totals from PostgreSQL, and writes one document per decision, supplier
 * and expiry. The template, the placeholder dictionaries and the drug list are fields filled by
 * separate buttons, so button1 expects button2, button4 and, when tables are wanted, button3 to
 * have run first. Both export flows refill the shared docs and names lists, which are then saved
 * pair by pair into a folder the user picks.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Windows.Forms;
using Dapper;
using NPOI.XSSF.UserModel;
using Npgsql;
using Spire.Doc;
using Spire.Doc.Documents;
using Spire.Doc.Fields;
using HorizontalAlignment = Spire.Doc.Documents.HorizontalAlignment;

namespace NhaCungCapDuoc
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds the designer controls first and then loads the reference data, so the appendix
        /// list is ready before any export button can be clicked.
        /// </summary>
        public Form1()
        {
            // Must run before Init so that no control is touched before it exists.
            InitializeComponent();
            Init();         
        }
        /// <summary>
        /// Opens the shared database connection from the "duoc" connection string, then loads the
        /// file list and the appendix rows. The message box shows how many appendix rows were
        /// loaded. A missing connection string entry makes the indexer return null, which fails
        /// here at startup.
        /// </summary>
        void Init()
        {
            // The static connection is set before the two loaders on the next lines run, because
            // they are called right after it.
            dcDuoc.connectDB = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["duoc"].ConnectionString);
            Files = tb_file.getall();
            // Kept for the whole session. button5 reads these rows to add appendix lines and
            // appendix amounts to each acceptance document.
            phulucpgs = tb_phuluc.getPhuluc();
            MessageBox.Show(phulucpgs.Count().ToString());
        }
        /// <summary>
        /// Result of tb_file.getall(), loaded once in Init.
        /// </summary>
        IEnumerable<tb_file> Files;
        /// <summary>
        /// Appendix rows matched in button5 by quyetdinh, phuluctypeid, phuluctypeshow and
        /// nhacungcapehcid.
        /// </summary>
        IEnumerable<tb_phuluc> phulucpgs;
        /// <summary>
        /// Template loaded by button2 and cloned once per Excel row in button1. button1 writes the
        /// common placeholders into this object itself, so every later clone already carries those
        /// values.
        /// </summary>
        Document document = new Document();
        /// <summary>
        /// Output documents, kept index by index in step with names. Both export buttons clear and
        /// refill it.
        /// </summary>
        List<Document> docs = new List<Document>();
        /// <summary>
        /// File names that match docs by index. The save loop joins docs[i] with names[i].
        /// </summary>
        List<string> names = new List<string>();
        /// <summary>
        /// Key workbook opened by button4: sheet 0 holds the per-row keys and data rows, and sheet
        /// 1 holds the common keys and their values. button1 reads it again.
        /// </summary>
        XSSFWorkbook xssfwb;
        /// <summary>
        /// Drug list workbook opened by button3. Only its first sheet is read.
        /// </summary>
        XSSFWorkbook wbdsitem;
        /// <summary>
        /// Excel export. The common replacements are applied to the template itself, then each data
        /// row gets its own clone with the per-row placeholders filled. A drug table is added when
        /// the row has a supplier code. If button4 has not run, xssfwb is null and GetSheetAt
        /// throws.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Clears the lists so that a second click does not save documents from an earlier run
            // or from button5.
            docs.Clear();
            names.Clear();

            // Each common key is replaced by its single value from sheet 1, row 2, throughout the
            // template. This is done once, before the per-row cloning.
            foreach (var item in keydictchung)
            {
                document.ReplaceInLine(item.Key, item.Value, true, true);
            }

            var sheet = xssfwb.GetSheetAt(0);
            char[] invalidChars = new char[] { '\\', '/', ':', '"', '>', '<', '|', '?', '*' };
            // Row 0 is skipped, row 1 holds the keys, and data starts at row 2. LastRowNum is
            // zero-based, hence the + 1. For example, LastRowNum 10 gives data rows 2 through 10,
            // which is 9 documents.
            for (int rowindex = 2; rowindex < sheet.LastRowNum + 1; rowindex++)
            {
                string mancc = "";
                // Cloning keeps the per-row replacements out of the template, so the next row
                // starts again from the placeholders.
                var doctemp = document.Clone();
                var name = "";
                var itemrow = sheet.GetRow(rowindex);
                // keydictrieng maps each key to its column. Two keys have special meaning:
                // NameFile gives the output file name and mancc gives the supplier code. Every
                // other key is replaced in the document with that row's cell text.
                foreach (var item in keydictrieng)
                {
                    switch (item.Key)
                    {
                        case "NameFile":
                            // The cell text is passed to the Replace extension together with the
                            // invalidChars set and "-", and .docx is appended.
                            name = Excel.getCellString(itemrow, item.Value).Replace(invalidChars, "-") + ".docx";
                            break;
                        case "mancc":
                            mancc = Excel.getCellString(itemrow, item.Value);
                            break;

                        default:
                            doctemp.ReplaceInLine(item.Key, Excel.getCellString(itemrow, item.Value), true, true);
                            break;
                    }
                }
                // The name is only ".docx" when the NameFile cell was empty or there is no
                // NameFile key. The fallback counts from 1, so rowindex 2 gives "Unknow (1).docx".
                // Two rows with the same NameFile text get the same name, and the later save
                // overwrites the earlier file.
                if (name == ".docx")
                    name = $"Unknow ({rowindex - 1}).docx";
                names.Add(name);
                // A blank supplier code leaves the clone without a table. Otherwise addtable fills
                // the clone's [table$] placeholder with that supplier's drugs.
                docs.Add(string.IsNullOrWhiteSpace(mancc) ? doctemp : addtable(doctemp, mancc));
            }
            //Kích hoạt giao diện để người dùng chọn thư mục lưu trữ
            FolderBrowserDialog choose_dir = new FolderBrowserDialog();

            // If the dialog is cancelled, nothing is written, but docs and names keep this run's
            // results until the next export clears them.
            if (choose_dir.ShowDialog() == DialogResult.OK)
            {
                for (int i = 0; i < docs.Count; i++)
                {
                    docs[i].SaveToFile(
                    Path.Combine(choose_dir.SelectedPath, names[i]));
                }
            }
        }
        /// <summary>
        /// Per-row keys from sheet 0, row 1, each mapped to its zero-based column index.
        /// Dictionary.Add throws if the header row repeats a key.
        /// </summary>
        Dictionary<string, int> keydictrieng = new Dictionary<string, int>();
        /// <summary>
        /// Common keys from sheet 1, row 1, each mapped to the text of the cell below it in row 2.
        /// </summary>
        Dictionary<string, string> keydictchung = new Dictionary<string, string>();
        /// <summary>
        /// Drug rows loaded by button3. addtable filters them by manhathau.
        /// </summary>
        List<thuocthau> thuocs = new List<thuocthau>();
        /// <summary>
        /// Turns the paragraph holding "[table$]" into a table of the drugs whose manhathau equals
        /// nc. The table has one bold header row and then one row per drug, numbered from 1. The
        /// placeholder paragraph is removed and the table is inserted at the same position in the
        /// body. If the template lacks the placeholder, selection is null and the next call throws.
        /// The same doc instance is returned after being changed.
        /// </summary>
        Document addtable(Document doc, string nc)
        {
            // This is a deferred query. Count() and ElementAt below each run the filter over
            // thuocs again. With no match, only the header row is built.
            var list = thuocs.Where(x => x.manhathau == nc);
          
            Section section = doc.Sections[0];
            TextSelection selection = doc.FindString("[table$]", true, true);
            TextRange range = selection.GetAsOneRange();
            Paragraph p = range.OwnerParagraph;
            Body body = p.OwnerTextBody;
            // The index is taken before the paragraph is removed. Removing it and then inserting
            // the table at that index puts the table exactly where the placeholder was.
            int index = body.ChildObjects.IndexOf(p);
            Table table = section.AddTable(true);

            string[] Headertexts = new string[] {"STT","Tên thuốc"
            ,"Tên hoạt chất","Nồng độ, hàm lượng","Đường dùng","Dạng bào chế","Nhóm thuốc","Số đăng ký","Cơ sở sản xuất - Nước sản xuất","Đơn vị tính","Số lượng","Đơn giá trúng thầu","Thành tiền"};
            // One header row plus one row per drug, each with 13 cells. Three drugs give a 4 by 13
            // grid.
            table.ResetCells(list.Count()+1, Headertexts.Length);

            //Header Row 
            TableRow FRow = table.Rows[0];
            FRow.Height = 20;
            FRow.IsHeader = true;
            //Row 1
            for (int i = 0; i < Headertexts.Length; i++)
            {
                Paragraph p1 = FRow.Cells[i].AddParagraph(); 
                FRow.Cells[i].CellFormat.VerticalAlignment = VerticalAlignment.Middle;
                p1.Format.HorizontalAlignment = HorizontalAlignment.Center;
                TextRange TR = p1.AppendText(Headertexts[i]);
                TR.CharacterFormat.FontName = "Times New Roman";
                TR.CharacterFormat.FontSize = 14;
                TR.CharacterFormat.Bold = true;
            }
            // Row r shows drug r - 1, and the STT column shows r, so numbering starts at 1 under
            // the header.
            for (int r = 1; r < list.Count()+1; r++)
            {
                var item = list.ElementAt(r-1);
                // The 13 texts must line up with Headertexts by position. Production site and
                // country share one cell, joined with " - ". Price and total are formatted with
                // Monney.Amount.
                string[] texts = new string[]{
                    r.ToString(), item.tenthuoc, item.hoatchat, item.hamluong,item.duongdung, item.dangbaoche, item.nhomthuoc, item.sodangky, item.cososanxuat + " - " + item.nuocsanxuat, item.donvi, item.soluong.ToString(), Monney.Amount(item.dongia), Monney.Amount(item.thanhtien)
                    };
                for (int c = 0; c < Headertexts.Length; c++)
                {
                    FRow = table.Rows[r];
                    Paragraph fParagraph = FRow.Cells[c].AddParagraph();
                    TextRange textRange = fParagraph.AppendText(texts[c]);
                    textRange.CharacterFormat.FontName = "Times New Roman";
                    textRange.CharacterFormat.FontSize = 10;
                }
                FRow.Height = 20;
            }

            //Remove placeholder table
            body.ChildObjects.Remove(p);

            //Insert table at the position of placeholder
            body.ChildObjects.Insert(index, table);
            

            return doc;
        }
        /// <summary>
        /// Loads the template into the shared document. Loading again replaces the contents that
        /// button1 filled with common values.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            OpenFileDialog choose = new OpenFileDialog();

            if (choose.ShowDialog() == DialogResult.OK)
            {
                document.LoadFromFile(choose.FileName);
            }
        }

        /// <summary>
        /// Reads the key workbook and rebuilds both placeholder dictionaries from its first two
        /// sheets. The workbook stays in xssfwb so button1 can read its data rows. The file is
        /// opened with FileShare.ReadWrite so a workbook that is still open in another program can
        /// be read.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            OpenFileDialog choose = new OpenFileDialog();

            if (choose.ShowDialog() == DialogResult.OK)
            {
                // The dictionaries are cleared before reading. Without this, Add would throw on
                // keys already loaded from an earlier file.
                keydictrieng.Clear();
                keydictchung.Clear();
                using (FileStream fs = new FileStream(choose.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    xssfwb = new XSSFWorkbook(fs);
                    var sheet = xssfwb.GetSheetAt(0);
                    // Row index 1 (the second sheet row) holds the keys. Blank cells are skipped,
                    // so columns without a key are left out of the per-row replacements.
                    var rowkey = sheet.GetRow(1);
                    foreach (var itemkey in rowkey.Cells)
                    {
                        if (!string.IsNullOrWhiteSpace(itemkey.StringCellValue))
                            keydictrieng.Add(itemkey.StringCellValue, itemkey.ColumnIndex);
                    }
                    // Sheet 1 holds the common keys in row 1 and their values directly below in
                    // row 2. Only that one value row is read.
                    sheet = xssfwb.GetSheetAt(1);
                    rowkey = sheet.GetRow(1);
                    var rowvalue = sheet.GetRow(2);

                    foreach (var itemkey in rowkey.Cells)
                    {
                        if (!string.IsNullOrWhiteSpace(itemkey.StringCellValue))
                            keydictchung.Add(itemkey.StringCellValue, Excel.getCellString(rowvalue, itemkey.ColumnIndex));
                    }
                }
            }
        }

        /// <summary>
        /// Loads the drug list used by addtable. Header names are looked up in row index 7, and
        /// each row from index 8 to the last becomes one thuocthau. Column positions come from
        /// Excel.getIndex on the header texts, so the columns may be in any order.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            OpenFileDialog choose = new OpenFileDialog();

            if (choose.ShowDialog() == DialogResult.OK)
            {
                // Clearing first means the list holds only the most recently chosen file.
                thuocs.Clear();
                using (FileStream fs = new FileStream(choose.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    wbdsitem = new XSSFWorkbook(fs);
                    var sheet = wbdsitem.GetSheetAt(0);
                    var headerrow = sheet.GetRow(7);
                    var TEN_THUOC = Excel.getIndex(headerrow, "TEN_THUOC");
                    var TEN_HOAT_CHAT = Excel.getIndex(headerrow, "TEN_HOAT_CHAT");
                    var HAM_LUONG = Excel.getIndex(headerrow, "HAM_LUONG");
                    var DUONG_DUNG = Excel.getIndex(headerrow, "DUONG_DUNG");
                    var NHOM_THUOC = Excel.getIndex(headerrow, "NHOM_THUOC");
                    var SO_DANGKY = Excel.getIndex(headerrow, "SO_DANGKY");
                    var CO_SO_SX = Excel.getIndex(headerrow, "CO_SO_SX");
                    var NUOC_SX = Excel.getIndex(headerrow, "NUOC_SX");
                    var DON_VI_TINH = Excel.getIndex(headerrow, "DON_VI_TINH");
                    var SO_LUONG = Excel.getIndex(headerrow, "SO_LUONG");
                    var DON_GIA_THAU = Excel.getIndex(headerrow, "DON_GIA_THAU");
                    var THANH_TIEN = Excel.getIndex(headerrow, "THANH_TIEN");
                    var MA_NHA_THAU = Excel.getIndex(headerrow, "MA_NHA_THAU");
                    var DANG_BAO_CHE = Excel.getIndex(headerrow, "DANG_BAO_CHE");
                    
                    // Starts right below the header row. LastRowNum is zero-based, so + 1 includes
                    // the last row.
                    for (int rowindex = 8; rowindex < sheet.LastRowNum + 1; rowindex++)
                    {

                        var itemrow = sheet.GetRow(rowindex);
                        thuocs.Add(new thuocthau
                        {
                            tenthuoc = Excel.getCellString(itemrow, TEN_THUOC),
                            cososanxuat = Excel.getCellString(itemrow, CO_SO_SX),
                            dongia = Excel.getCellNumber(itemrow, DON_GIA_THAU),
                            donvi = Excel.getCellString(itemrow, DON_VI_TINH),
                            duongdung = Excel.getCellString(itemrow, DUONG_DUNG),
                            hamluong = Excel.getCellString(itemrow, HAM_LUONG),
                            hoatchat = Excel.getCellString(itemrow, TEN_HOAT_CHAT),
                            manhathau = Excel.getCellString(itemrow, MA_NHA_THAU),
                            nhomthuoc = Excel.getCellString(itemrow, NHOM_THUOC),
                            nuocsanxuat = Excel.getCellString(itemrow, NUOC_SX),
                            sodangky = Excel.getCellString(itemrow, SO_DANGKY),
                            soluong = Excel.getCellNumber(itemrow, SO_LUONG),
                            thanhtien = Excel.getCellNumber(itemrow, THANH_TIEN),
                            dangbaoche = Excel.getCellString(itemrow, DANG_BAO_CHE)

                        });
                    }

                }
            }
        }
        /// <summary>
        /// Acceptance export for one month. It reads bill lines from the API, moves appendix lines
        /// onto their base decision, collects appendix totals, and builds one document for each
        /// decision, supplier and expiry. Each document gets placeholder text, a goods table and an
        /// invoice table. If either field fails to parse, nothing happens and no message is shown.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            int thang, nam;
            if (int.TryParse(txtThang.Text, out thang) && int.TryParse(txtNam.Text, out nam))
            {
                // Limiting the year to four digits keeps new DateTime(nam, thang, 1) below valid,
                // and keeps the yyyy-based strings sent to the API and SQL in shape.
                if (thang < 1 || thang > 12 || nam < 1000 || nam > 9999)
                {
                    MessageBox.Show("Tháng Năm sai!!!");
                    return;
                }
                // The API base address comes from the api115 app setting. The response is expected
                // to be a JSON array of cl_nghiemthu.
                var jsonnghiemthu = Api115.Gethtml($"{ConfigurationManager.AppSettings["api115"]}/nghiemthu?thang={thang}&nam={nam}");
                var medicineinbills = JsonSerializer.Deserialize<List<cl_nghiemthu>>(jsonnghiemthu);
                MessageBox.Show(medicineinbills.Count().ToString());
                OpenFileDialog choose = new OpenFileDialog();
                Document hndtemp = new Document();
                // Cancelling the template dialog ends the export before any shared list is
                // cleared.
                if (choose.ShowDialog() == DialogResult.OK)
                {
                    hndtemp.LoadFromFile(choose.FileName);
                }
                else
                    return;
                docs.Clear();
                names.Clear();
                // Holds one snapshot per appendix decision, with its own luyke and
                // tongthautheonha, matched later by decision, expiry and supplier. These snapshots
                // give the appendix amounts that are added to the base decision's totals.
                List<cl_nghiemthu> nghiemthuf = new List<cl_nghiemthu>();

                foreach (var item in medicineinbills)
                {

                    // The line total is computed here from the delivered quantity and unit price
                    // rather than taken from the API. The goods and invoice totals are summed from
                    // this value.
                    item.finish_thanhtien = item.finish_soluong * item.medicine_gia;
                    // A '|' marks an appendix decision. The part before the first '|' is its base
                    // decision number. For example, "123|x|7" has base "123".
                    if (item.soquyetdinh.IndexOf('|') > -1)
                    {
                        // First looks for the base decision among this month's own lines, with the
                        // same expiry and the same supplier.
                        var quyetdinhgoc = medicineinbills.Where(x => x.soquyetdinh == item.soquyetdinh.Split('|')[0] && x.ngayhieuluc_to == item.ngayhieuluc_to && x.medicine_nhacungcapid == item.medicine_nhacungcapid);
                        if (quyetdinhgoc.Any())
                        {
                            var first = quyetdinhgoc.First();
                            // The snapshot stores the appendix's own figures before the line is
                            // renamed, so they can still be summed under the base later.
                            nghiemthuf.Add(new cl_nghiemthu
                            {
                                luyke = item.luyke,
                                tongthautheonha = item.tongthautheonha,
                                soquyetdinh = item.soquyetdinh,
                                ngayquyetdinh = item.ngayquyetdinh,
                                ngayhieuluc_from = item.ngayhieuluc_from,
                                ngayhieuluc_to = item.ngayhieuluc_to,
                                medicine_nhacungcapid = item.medicine_nhacungcapid,
                            });
                            // The line takes on the base decision's number, dates and totals, so
                            // the grouping below files it under the base decision.
                            item.luyke = first.luyke;
                            item.tongthautheonha = first.tongthautheonha;
                            item.soquyetdinh = first.soquyetdinh;
                            item.ngayquyetdinh = first.ngayquyetdinh;
                            item.ngayhieuluc_from = first.ngayhieuluc_from;
                        }
                        else {
                            // When the base decision is not among this month's lines, this loop
                            // checks nghiemthuf for an entry whose number equals the base number
                            // with the same expiry and supplier. vitri equals Count only when no
                            // entry matched.
                            int vitri = 0;
                            for (; vitri < nghiemthuf.Count(); vitri++)
                            {
                                var itemtam = nghiemthuf[vitri];
                                if (itemtam.soquyetdinh == item.soquyetdinh.Split('|')[0] && itemtam.ngayhieuluc_to == item.ngayhieuluc_to && itemtam.medicine_nhacungcapid == item.medicine_nhacungcapid)
                                {
                                    item.luyke = itemtam.luyke;
                                    item.tongthautheonha = itemtam.tongthautheonha;
                                    item.soquyetdinh = itemtam.soquyetdinh;
                                    item.ngayquyetdinh = itemtam.ngayquyetdinh;
                                    item.ngayhieuluc_from = itemtam.ngayhieuluc_from;
                                    break;
                                }
                            }
                            if(vitri == nghiemthuf.Count())
                            {
                                // Asks the API for the base decision's running totals, using the
                                // expiry as yyyyMMdd together with the month and year.
                                string caugoci = $"{ConfigurationManager.AppSettings["api115"]}/traluyke?soquyetdinh={item.soquyetdinh.Split('|')[0]}&hieulucden={item.ngayhieuluc_to.ToString("yyyyMMdd")}&thang={thang}&nam={nam}";
                                var httemp = Api115.Gethtml(caugoci);
                                var traluykegoc = JsonSerializer.Deserialize<List<cl_nghiemthu>>(httemp);
                                if (traluykegoc.Any())
                                {
                                    // Only the first returned record for the same supplier is
                                    // used. If none matches, the line keeps its appendix number
                                    // and is not added to nghiemthuf.
                                    foreach (var itemgoc in traluykegoc)
                                    {
                                        if(itemgoc.medicine_nhacungcapid == item.medicine_nhacungcapid)
                                        {
                                            nghiemthuf.Add(new cl_nghiemthu
                                            {
                                                luyke = item.luyke,
                                                tongthautheonha = item.tongthautheonha,
                                                soquyetdinh = item.soquyetdinh,
                                                ngayquyetdinh = item.ngayquyetdinh,
                                                ngayhieuluc_from = item.ngayhieuluc_from,
                                                ngayhieuluc_to = item.ngayhieuluc_to,
                                                medicine_nhacungcapid = item.medicine_nhacungcapid,
                                            });

                                            item.luyke = itemgoc.luyke;
                                            item.tongthautheonha = itemgoc.tongthautheonha;
                                            item.soquyetdinh = itemgoc.soquyetdinh;
                                            item.ngayquyetdinh = itemgoc.ngayquyetdinh;
                                            item.ngayhieuluc_from = itemgoc.ngayhieuluc_from;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // An empty answer stops the whole export. Documents built so
                                    // far are not saved, because saving happens only after the
                                    // loop.
                                    MessageBox.Show($"Không tìm được qđ gốc {item.soquyetdinh} - hết hạn: {item.ngayhieuluc_to.ToString("dd/MM/yyyy")} - ({item.medicine_nhacungcapid}){item.medicine_nhacungcapname} ");
                                    return;
                                }
                            }
                        }
                    }
                }
                // Takes one line for each distinct decision number, decision date, start date and
                // expiry, to ask for all appendices of that decision.
                var groupedList = medicineinbills.GroupBy(x => new { x.soquyetdinh, x.ngayquyetdinh, x.ngayhieuluc_from, x.ngayhieuluc_to }).Select(x => x.First());
                foreach (var item in groupedList)
                {
                    // The decision number is sent with "|%" appended. Each returned record that is
                    // not already in nghiemthuf, matched by decision, expiry and supplier, is
                    // added as a new snapshot.
                    var httemp = Api115.Gethtml($"{ConfigurationManager.AppSettings["api115"]}/traluyke?soquyetdinh={item.soquyetdinh}|%&hieulucden={item.ngayhieuluc_to.ToString("yyyyMMdd")}&thang={thang}&nam={nam}");
                    var listcon = JsonSerializer.Deserialize<List<cl_nghiemthu>>(httemp);
                    foreach (var itemcon in listcon)
                    {
                        int c = 0;
                        // c reaches Count only when no existing snapshot matches. Only in that
                        // case is the record added, which avoids counting the same appendix twice.
                        for (; c < nghiemthuf.Count; c++)
                        {
                            var item2 = nghiemthuf[c];
                            if (item2.soquyetdinh == itemcon.soquyetdinh && item2.ngayhieuluc_to == itemcon.ngayhieuluc_to && item2.medicine_nhacungcapid == itemcon.medicine_nhacungcapid)
                            {
                                break;
                            }
                        }
                        if (c == nghiemthuf.Count)
                        {
                            nghiemthuf.Add(new cl_nghiemthu
                            {
                                luyke = itemcon.luyke,
                                tongthautheonha = itemcon.tongthautheonha,
                                soquyetdinh = itemcon.soquyetdinh,
                                ngayquyetdinh = itemcon.ngayquyetdinh,
                                ngayhieuluc_from = itemcon.ngayhieuluc_from,
                                ngayhieuluc_to = itemcon.ngayhieuluc_to,
                                medicine_nhacungcapid = itemcon.medicine_nhacungcapid,
                            });
                        }
                    }
                }
                // Each distinct decision, supplier and expiry among the lines becomes one output
                // document.
                var filterweb = medicineinbills.GroupBy(x => new { x.soquyetdinh, x.medicine_nhacungcapid, x.ngayhieuluc_to }).Select(x => x.First());
                MessageBox.Show($"{nghiemthuf.Count} - {filterweb.Count()}");
                foreach (var item in filterweb)
                {
                    var doctemp = hndtemp.Clone();
                    // Always contains at least item itself, because item came from medicineinbills
                    // and shares these three keys, so First() below has an element.
                    var filtergoc = medicineinbills.Where(x => x.medicine_nhacungcapid == item.medicine_nhacungcapid && x.soquyetdinh == item.soquyetdinh && x.ngayhieuluc_to == item.ngayhieuluc_to);
                    // Appendix snapshots of this decision are found by the prefix "number|". The
                    // bare number alone would not match, so a decision never counts itself.
                    var filterphuluc = nghiemthuf.Where(x => x.soquyetdinh.StartsWith(item.soquyetdinh+"|") && x.ngayhieuluc_to == item.ngayhieuluc_to && x.medicine_nhacungcapid == item.medicine_nhacungcapid);
                    string vaphulucgoc = "";
                    string vaphulucgoc2 = "";

                    foreach (var itemphuluc in filterphuluc)
                    {
                        vaphulucgoc2 = "(Và phụ lục)";
                        var arrcon = itemphuluc.soquyetdinh.Split('|');
                        string numberphuluc = "";
                        // With three or more segments, the third one is printed as the appendix
                        // number, so "123|x|7" prints 7. Otherwise the full stored number is
                        // printed.
                        if(arrcon.Length > 2)
                        {
                            numberphuluc = arrcon[2];
                        }
                        else
                        {
                            numberphuluc = itemphuluc.soquyetdinh;
                        }
                        vaphulucgoc += $"\n- Căn cứ phụ lục bổ sung hợp đồng số:{numberphuluc}/PLHĐ  ngày {itemphuluc.ngayquyetdinh.Day} tháng {itemphuluc.ngayquyetdinh.Month} năm {itemphuluc.ngayquyetdinh.Year}";
                        
                    }
                    foreach (var phuluc in phulucpgs)
                    {
                        if(phuluc.quyetdinh == item.soquyetdinh)
                        {
                            if (phuluc.phuluctypeshow)
                            {
                                vaphulucgoc2 = "(Và phụ lục)"; 
                                // The substrings assume ngayquyetdinh renders as eight digits,
                                // year then month then day. A value that prints as 20240615 gives
                                // ngày 15 tháng 06 năm 2024. A shorter rendering makes Substring
                                // throw.
                                vaphulucgoc += $"\n- Căn cứ phụ lục bổ sung hợp đồng số:{phuluc.phulucso}/PLHĐ  ngày {phuluc.ngayquyetdinh.ToString().Substring(6,2)} tháng {phuluc.ngayquyetdinh.ToString().Substring(4, 2)} năm {phuluc.ngayquyetdinh.ToString().Substring(0, 4)}";
                            }
                        }
                    }

                    // firstcandung is the same object that sits in medicineinbills, so the
                    // additions below change that list entry.
                    var firstcandung = filtergoc.First();
                    firstcandung.tongthautheonha += filterphuluc.Sum(x => x.tongthautheonha);
                    var thanhtientheophuluc = phulucpgs.Where(x => x.phuluctypeid == 1 && x.quyetdinh == item.soquyetdinh).Sum(x => x.thanhtien);
                    // Appendix running totals and type 1 appendix amounts are added to luyke. The
                    // database total below replaces this sum whenever the query returns a row.
                    firstcandung.luyke += filterphuluc.Sum(x => x.luyke) + thanhtientheophuluc;
                    // The supplier note is split on '|' into representative, position and an
                    // optional authorization. "A|B|C" fills all three. A note with no '|' leaves
                    // the three fields as they came from the API.
                    var arr = firstcandung.medicine_nhacungcapghichu.Split('|');
                    if(arr.Length > 1)
                    {
                        firstcandung.daidien = arr[0];
                        firstcandung.chucvu = arr[1];
                        if(arr.Length > 2)
                        {
                            firstcandung.uyquyen = arr[2];
                        }
                    }
                    using (NpgsqlConnection sqlcontext = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["privetix"].ConnectionString))
                    {
                        // Sums the delivered value of this supplier's bills for the decision: bill
                        // type 7, status 4, invoices from a fixed start up to, but not including,
                        // the first day of the chosen month. The supplier id is written into the
                        // SQL text, while the decision number is passed as a parameter.
                        var sqltam = $"select sum(finish_soluong * medicine_gia) from tb_medicinebill bi, tb_medicinedata da where bi.medicinebillid = da.medicinebillid and medicine_nhacungcapid = {item.medicine_nhacungcapid} and dm_medicinebilltypeid = 7 and dm_medicinebillstatusid = 4 and quyetdinhtrungthau= @soquyetdinh and medicineinvoicedate >= '2024-06-01' and medicineinvoicedate < '{nam}-{thang}-01'";
                        try
                        {
                            // A SUM without GROUP BY returns one row, which is NULL when nothing
                            // matches. The ?? 0 below turns that into 0.
                            var tongluyke = sqlcontext.Query<double?>(sqltam, new { soquyetdinh = firstcandung.soquyetdinh });
                            if (tongluyke.Any())
                            {
                                firstcandung.luyke = tongluyke.First() ?? 0;
                            }
                            else
                            {
                                MessageBox.Show("dfgdfgdfg");
                            }
                        }
                        catch (Exception ex)
                        {
                            // A database error shows its message and ends the export without
                            // saving any document.
                            MessageBox.Show(ex.Message);
                            return;
                        }
                    }
                    // Appendix rows for this decision and supplier add their amounts on top of the
                    // database total.
                    var phulucbosung = phulucpgs.Where(x => x.quyetdinh == firstcandung.soquyetdinh && x.nhacungcapehcid == firstcandung.medicine_nhacungcapid);
                    if (phulucbosung.Any())
                    {
                        firstcandung.luyke += phulucbosung.Sum(x => x.thanhtien);
                    }


                    // The placeholders and the values below are paired by index. Both arrays have
                    // 22 entries and must be edited together.
                    string[] tukhoa = new string[] { "[$quyetdinhthau]", "[$hopdongso]", "[$phuluchopdong]", "[$tencongty]", "[$ngaycuoithang]", "[$tencongtyuppper]", "[$dienthoai]", "[$diachi]", "[$masothue]", "[$taikhoannganhang]", "[$daidien]", "[$chucvu]", "[$giayuyquyen]", "[$thang]", "[$nam]", "[$vaphuluc]", "[$tongtien]", "[$tongtienbangchu]", "[$tongtienkytruoc]", "[$tongtienkynay]", "[$tongtienkynaybangchu]", "[$ngayquyetdinhthau]" };
                    // The fifth value is the last day of the chosen month: the first of the next
                    // month minus one day. Month 2 of a leap year gives day 29.
                    string[] noidung = new string[] { firstcandung.soquyetdinh, firstcandung.sohopdong, vaphulucgoc, firstcandung.medicine_nhacungcapname,$"{(new DateTime(nam,thang,1)).AddMonths(1).AddDays(-1).ToString("'Ngày' dd 'tháng' MM 'năm' yyyy")}", firstcandung.medicine_nhacungcapname.ToUpper(), firstcandung.medicine_nhacungcapphone, firstcandung.medicine_nhacungcapaddess, firstcandung.medicie_nhacungcap_masothue,
                    firstcandung.sotaikhoan+" tại "+firstcandung.nganhang,
                    firstcandung.daidien,
                    firstcandung.chucvu,
                    firstcandung.uyquyen,
                    thang.ToString().PadLeft(2,'0'),
                    nam.ToString(),
                    vaphulucgoc2,
                    Monney.Amount(firstcandung.tongthautheonha),
                    Monney.AmountInWords((long)firstcandung.tongthautheonha),
                    Monney.Amount(firstcandung.luyke),
                    Monney.Amount(filtergoc.Sum(x=>x.finish_thanhtien)),
                    Monney.AmountInWords((long)filtergoc.Sum(x=>x.finish_thanhtien)),
                    firstcandung.ngayquyetdinh.ToString("dd/MM/yyyy"),
                    };
                    for (int i = 0; i < tukhoa.Length; i++)
                    {
                        // Null or blank values are replaced with an empty string, so the
                        // placeholder text is removed rather than left in the document.
                        if (string.IsNullOrWhiteSpace(noidung[i]))
                        {
                            doctemp.ReplaceInLine(tukhoa[i], "", true, true);
                        }
                        else
                        {
                            doctemp.ReplaceInLine(tukhoa[i], noidung[i], true, true);
                        }
                    }
                    //table 1
                    var hanghoa = filtergoc.GroupBy(x => new
                    {
                        x.medicinename,
                        x.medicine_hangsanxuatname,
                        x.medicine_nuocsanxuatname,
                        x.serviceunit,
                        x.medicine_gia,
                        
                    }).Select(x => new cl_nghiemthu
                    {
                        medicinename = x.First().medicinename,
                        medicine_hangsanxuatname = x.First().medicine_hangsanxuatname,
                        medicine_nuocsanxuatname = x.First().medicine_nuocsanxuatname,
                        serviceunit = x.First().serviceunit,
                        medicine_gia = x.First().medicine_gia,
                        finish_soluong = x.Sum(y => y.finish_soluong),
                        soluong = x.Sum(y => y.soluong),
                    });
                    Section section = doctemp.Sections[0];

                    // The template must contain "[table1$]". Without it selection is null and the
                    // next line throws.
                    TextSelection selection = doctemp.FindString("[table1$]", true, true);
                    TextRange range = selection.GetAsOneRange();
                    Paragraph p = range.OwnerParagraph;
                    Body body = p.OwnerTextBody;
                    int index = body.ChildObjects.IndexOf(p);
                    Table table = section.AddTable(true);

                    string[] Headertexts = new string[] { "STT", "Tên hàng hóa trúng thầu"
                    , "Cơ sở sản xuất - nước sản xuất", "ĐVT", "Số lượng", "Đơn giá trúng thầu", "Thành tiền (VNĐ)" };
                    // One header row, one row per grouped drug, and a final total row. Two drugs
                    // give 4 rows of 7 cells.
                    table.ResetCells(hanghoa.Count() + 2, Headertexts.Length);

                    //Header Row 
                    TableRow FRow = table.Rows[0];
                    FRow.Height = 20;
                    FRow.IsHeader = true;
                    //Row 1
                    for (int i = 0; i < Headertexts.Length; i++)
                    {
                        Paragraph p1 = FRow.Cells[i].AddParagraph();
                        FRow.Cells[i].CellFormat.VerticalAlignment = VerticalAlignment.Middle;
                        p1.Format.HorizontalAlignment = HorizontalAlignment.Center;
                        TextRange TR = p1.AppendText(Headertexts[i]);
                        TR.CharacterFormat.FontName = "Times New Roman";
                        TR.CharacterFormat.FontSize = 14;
                        TR.CharacterFormat.Bold = true;
                    }
                    // Each row's amount is recomputed as quantity times price, matching
                    // finish_thanhtien summed over the group.
                    for (int r = 1; r < hanghoa.Count() + 1; r++)
                    {
                        var iteminbill = hanghoa.ElementAt(r - 1);

                        string[] texts = new string[]{
                            r.ToString(),
                            iteminbill.medicinename,
                            iteminbill.medicine_hangsanxuatname+ " - " +iteminbill.medicine_nuocsanxuatname,
                            iteminbill.serviceunit,
                            iteminbill.finish_soluong.ToString(),
                            Monney.Amount(iteminbill.medicine_gia),
                            Monney.Amount(iteminbill.finish_soluong*iteminbill.medicine_gia),
                        };
                        for (int c = 0; c < Headertexts.Length; c++)
                        {
                            FRow = table.Rows[r];
                            Paragraph fParagraph = FRow.Cells[c].AddParagraph();

                            TextRange textRange = fParagraph.AppendText(texts[c]);
                            textRange.CharacterFormat.FontName = "Times New Roman";
                            textRange.CharacterFormat.FontSize = 14;
                        }
                        FRow.Height = 20;
                    }

                    // In the total row, cells 0 through 5 are merged into one label cell. The last
                    // cell, index 6, is left free for the amount.
                    table.ApplyHorizontalMerge(hanghoa.Count() + 1, 0, Headertexts.Count() - 2);
                    FRow = table.Rows[hanghoa.Count() + 1];
                    Paragraph cell1 = FRow.Cells[0].AddParagraph();
                    var text_cell1 = cell1.AppendText("Tổng:");
                    text_cell1.CharacterFormat.FontName = "Times New Roman";
                    text_cell1.CharacterFormat.FontSize = 14;
                    text_cell1.CharacterFormat.Bold = true;
                    cell1 = FRow.Cells[Headertexts.Length - 1].AddParagraph();
                    // The total is the sum of finish_thanhtien over all of this document's lines.
                    // It equals the sum of the rows above, since grouping only merges quantities
                    // at the same price.
                    text_cell1 = cell1.AppendText(Monney.Amount(filtergoc.Sum(x => x.finish_thanhtien)));
                    text_cell1.CharacterFormat.FontName = "Times New Roman";
                    text_cell1.CharacterFormat.FontSize = 14;
                    text_cell1.CharacterFormat.Bold = true;
                    //Remove placeholder table
                    body.ChildObjects.Remove(p);

                    //Insert table at the position of placeholder
                    body.ChildObjects.Insert(index, table);

                    //table 2
                    var hoadon = filtergoc.GroupBy(x => x.medicineinvoicecode).Select(x => new cl_nghiemthu
                    {
                        medicineinvoicecode = x.First().medicineinvoicecode,
                        medicineinvoicedate = x.First().medicineinvoicedate,
                       
                        finish_thanhtien = x.Sum(y => y.finish_thanhtien)
                    });

                    section = doctemp.Sections[0];

                    selection = doctemp.FindString("[table2$]", true, true);
                    range = selection.GetAsOneRange();
                    p = range.OwnerParagraph;
                    body = p.OwnerTextBody;
                    index = body.ChildObjects.IndexOf(p);
                    table = section.AddTable(true);

                    Headertexts = new string[] { "STT", "Số hóa đơn", "Ngày hóa đơn", "Thành tiền"
                     };
                    // Same layout as the goods table: header, one row per invoice, and a total row
                    // with 4 cells.
                    table.ResetCells(hoadon.Count() + 2, Headertexts.Length);

                    //Header Row 
                    FRow = table.Rows[0];
                    FRow.Height = 20;
                    FRow.IsHeader = true;
                    //Row 1
                    for (int i = 0; i < Headertexts.Length; i++)
                    {
                        Paragraph p1 = FRow.Cells[i].AddParagraph();
                        FRow.Cells[i].CellFormat.VerticalAlignment = VerticalAlignment.Middle;
                        p1.Format.HorizontalAlignment = HorizontalAlignment.Center;
                        TextRange TR = p1.AppendText(Headertexts[i]);
                        TR.CharacterFormat.FontName = "Times New Roman";
                        TR.CharacterFormat.FontSize = 14;
                        TR.CharacterFormat.Bold = true;
                    }
                    for (int r = 1; r < hoadon.Count() + 1; r++)
                    {
                        var iteminbill = hoadon.ElementAt(r - 1);

                        string[] texts = new string[]{
                                r.ToString(),
                                iteminbill.medicineinvoicecode,
                                iteminbill.medicineinvoicedate.ToString("dd/MM/yyyy"),
                
                                Monney.Amount(iteminbill.finish_thanhtien)
                                
                                };
                        for (int c = 0; c < Headertexts.Length; c++)
                        {
                            FRow = table.Rows[r];
                            Paragraph fParagraph = FRow.Cells[c].AddParagraph();

                            TextRange textRange = fParagraph.AppendText(texts[c]);
                            textRange.CharacterFormat.FontName = "Times New Roman";
                            textRange.CharacterFormat.FontSize = 14;
                        }
                        FRow.Height = 20;
                    }

                    // Cells 0 through 2 of the total row are merged for the label, leaving cell 3
                    // for the amount.
                    table.ApplyHorizontalMerge(hoadon.Count() + 1, 0, Headertexts.Count() - 2);
                    FRow = table.Rows[hoadon.Count() + 1];
                    cell1 = FRow.Cells[0].AddParagraph();
                    text_cell1 = cell1.AppendText("Tổng:");
                    text_cell1.CharacterFormat.FontName = "Times New Roman";
                    text_cell1.CharacterFormat.FontSize = 14;
                    text_cell1.CharacterFormat.Bold = true;
                    cell1 = FRow.Cells[Headertexts.Length - 1].AddParagraph();
                    text_cell1 = cell1.AppendText(Monney.Amount(filtergoc.Sum(x => x.finish_thanhtien)));
                    text_cell1.CharacterFormat.FontName = "Times New Roman";
                    text_cell1.CharacterFormat.FontSize = 14;
                    text_cell1.CharacterFormat.Bold = true;
                    //Remove placeholder table
                    body.ChildObjects.Remove(p);

                    //Insert table at the position of placeholder
                    body.ChildObjects.Insert(index, table);


                    //đổi bảng
                    var cacbang = new double[] { 7.4, 19, 25.7, 8, 9, 13.2, 17.2 };
                    var counttable = doctemp.Sections[0].Tables.Count;
                    for (int i = 0; i < counttable; i++)
                    {
                        if (doctemp.Sections[0].Tables[i].FirstRow.Cells.Count == cacbang.Length)
                        {
                            for (int j = 0; j < cacbang.Length; j++)
                            {
                                doctemp.Sections[0].Tables[i].Rows[0].Cells[j].SetCellWidth((float)cacbang[j], Spire.Doc.CellWidthType.Point);
                            }
                            // Stops after the first match, so only one table gets these widths.
                            break;
                        }
                    }
                    // Same rule for the first table with 4 cells, usually the invoice table.
                    var cacbang2 = new double[] { 15, 28, 21, 26, };
                    for (int i = 0; i < counttable; i++)
                    {
                        if (doctemp.Sections[0].Tables[i].FirstRow.Cells.Count == cacbang2.Length)
                        {
                            for (int j = 0; j < cacbang2.Length; j++)
                            {
                                doctemp.Sections[0].Tables[i].Rows[0].Cells[j].SetCellWidth((float)cacbang2[j], Spire.Doc.CellWidthType.Point);
                            }
                            break;
                        }
                    }

                    docs.Add(doctemp);
                    char[] invalidChars = new char[] { '\\', '/', ':', '"', '>', '<', '|', '?', '*' };

                    // The name starts with " - ", and the save loop puts the document's index in
                    // front of it. The supplier and decision text are passed to the Replace
                    // extension with the invalidChars set.
                    names.Add($" - {firstcandung.medicine_nhacungcapid} {firstcandung.medicine_nhacungcapname.Replace(invalidChars, "-")} - {firstcandung.soquyetdinh.Replace(invalidChars, "-")}.docx");
                }
                FolderBrowserDialog choose_dir = new FolderBrowserDialog();

                if (choose_dir.ShowDialog() == DialogResult.OK)
                {
                    // The index is zero-padded to the number of digits in the document count, so
                    // files list in creation order. For 120 documents, index 7 becomes "007".
                    var soluong = docs.Count.ToString().Length;
                    for (int i = 0; i < docs.Count; i++)
                    {
                        docs[i].SaveToFile(
                        Path.Combine(choose_dir.SelectedPath, i.ToString().PadLeft(soluong, '0') + names[i]));
                    }
                }
            }
        }

        private void label8_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empties every TextBox placed directly in the form's Controls collection, which covers
        /// all text boxes the designer adds. Controls nested inside containers would not be
        /// reached.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            foreach (var item in this.Controls)
            {
                if(item.GetType() == typeof(TextBox))
                {
                    var itemtam = item as TextBox;
                    if (itemtam != null)
                        itemtam.Clear();
                }
            }   
        }
    }
}
