/*
 * Checks Form1's startup, its clear button, and the duoc data access when the database refuses
 * connections. The startup test inserts its own file type, files, annexes and annex lines, and
 * deletes them in finally.
 */
using System.Linq;
using System.Windows.Forms;
using Npgsql;
using Xunit;

namespace NhaCungCapDuoc.Tests
{
    public class FormTests
    {
        [Fact]
        public void StartLoadsTheAnnexLinesAndShowsTheirCount()
        {
            // Annex '1' gets two lines and annex '2' none, so the left join counts three rows for
            // them.
            Db.Execute("duoc", @"insert into tb_filetype (filetypename) values ('test start');
                insert into tb_file (filetypeid, filename) select filetypeid, unnest(array['old.docx', 'new.docx']) from tb_filetype where filetypename = 'test start';
                insert into tb_phuluc (quyetdinh, phulucso) values ('test start', '1'), ('test start', '2');
                insert into tb_phulucdetal (phulucid, thanhtien) select phulucid, 1000 from tb_phuluc where quyetdinh = 'test start' and phulucso = '1';
                insert into tb_phulucdetal (phulucid, thanhtien) select phulucid, 2000 from tb_phuluc where quyetdinh = 'test start' and phulucso = '1';");
            try
            {
                // The count covers every annex in the database, with an annex that has no line
                // counted once; Form1 shows it as its only startup message.
                var expected = Db.Scalar<long>("duoc", "select count(*) from tb_phuluc left join tb_phulucdetal using (phulucid)");
                using (var user = new User())
                {
                    Assert.Equal(new[] { expected.ToString() }, user.Messages);
                    // For this type, getall returns one file: the one inserted second.
                    Assert.Equal("new.docx", tb_file.getall().Single(f => f.filetypename == "test start").filename);
                }
            }
            finally
            {
                Db.Execute("duoc", @"delete from tb_phulucdetal where phulucid in (select phulucid from tb_phuluc where quyetdinh = 'test start');
                    delete from tb_phuluc where quyetdinh = 'test start';
                    delete from tb_file where filetypeid in (select filetypeid from tb_filetype where filetypename = 'test start'); delete from tb_filetype where filetypename = 'test start';");
            }
        }

        [Fact]
        public void SaveEmptiesEveryTextBox()
        {
            using (var user = new User())
            {
                // Only text boxes placed directly on the form are filled and checked.
                foreach (var box in user.Form.Controls.OfType<TextBox>())
                    box.Text = "x";
                user.Click("button6");
                Assert.All(user.Form.Controls.OfType<TextBox>(), box => Assert.Equal("", box.Text));
            }
        }

        [Fact]
        public void ARefusedDatabaseGivesFalseAndNoRows()
        {
            var connection = dcDuoc.connectDB;
            // Port 1 with a one-second timeout fails quickly, and the static connection is swapped
            // back in finally.
            dcDuoc.connectDB = new NpgsqlConnection("Host=localhost;Port=1;Database=duoc;User Id=duoc;Password=duoc;Timeout=1");
            try
            {
                // Failures come back as false with null rows, and the table readers give empty
                // lists instead of throwing.
                Assert.False(dcDuoc.query("select 1", out System.Collections.Generic.IEnumerable<int> rows));
                Assert.Null(rows);
                Assert.False(dcDuoc.Execute("select 1"));
                Assert.Empty(tb_phuluc.getPhuluc());
                Assert.Empty(tb_file.getall());
            }
            finally
            {
                dcDuoc.connectDB = connection;
            }
        }
    }
}
