/*
 * Defines thuocthau, a plain holder of fourteen auto-properties that raise no change notification,
 * unlike cl_nghiemthu, tb_file and tb_phuluc. It stores thanhtien as given rather than deriving it
 * from soluong and dongia.
 */
namespace NhaCungCapDuoc
{
    public class thuocthau
    {
        public string tenthuoc { get; set; }
        public string hoatchat { get; set; }
        public string hamluong { get; set; }
        public string duongdung { get; set; }
        public string nhomthuoc { get; set; }
        public string sodangky { get; set; }
        public string cososanxuat { get; set; }
        public string nuocsanxuat { get; set; }
        public string donvi { get; set; }
        public double soluong { get; set; }
        public double dongia { get; set; }
        public double thanhtien { get; set; }
        public string manhathau { get; set; }
        public string dangbaoche { get; set; }
    }
}
