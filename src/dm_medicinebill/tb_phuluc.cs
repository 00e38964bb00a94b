/*
 * Maps a joined header-and-detail row to notifying properties, and getPhuluc reads all such rows
 * in one query through dcDuoc.query. Each setter stores its field and then raises PropertyChanged
 * with a literal name. The Int32 ngay members and the three doubles are stored as given, with no
 * conversion or arithmetic between them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace NhaCungCapDuoc
{
    /// <summary>
    /// One instance carries columns from both tb_phuluc and tb_phulucdetal, so header values repeat
    /// across the instances built from one header's detail rows.
    /// </summary>
    public class tb_phuluc : INotifyPropertyChanged
    {
        #region properties
        private Int32 _phulucid;
        private Int32 _phuluctypeid;
        private String _phuluctypecode;
        /// <summary>
        /// Boolean fields start as false until they are assigned.
        /// </summary>
        private Boolean _phuluctypeenable;
        private String _phuluctypename;
        private Boolean _phuluctypeshow;
        private String _quyetdinh;
        /// <summary>
        /// These ngay fields are Int32, not DateTime as in cl_nghiemthu, so a value read here
        /// cannot be assigned there without conversion.
        /// </summary>
        private Int32 _ngayquyetdinh;
        private Int32 _ngaybatdau;
        private Int32 _ngayketthuc;
        private String _phulucso;
        private String _veviec;
        private Int32 _ngayphuluc;
        private Int32 _ngayhieuluc;
        /// <summary>
        /// nhacungcapehccode and nhacungcapehcid are held separately, and nothing keeps them
        /// consistent.
        /// </summary>
        private String _nhacungcapehccode;
        private Int32 _nhacungcapehcid;
        private Int32 _ngayhethan;
        private Int32 _thuocid;
        private String _thuoccode;
        /// <summary>
        /// soluong, dongia and thanhtien are Double, so fractional and large amounts carry
        /// floating-point rounding.
        /// </summary>
        private Double _soluong;
        private Double _dongia;
        private Double _thanhtien;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setters pass their name as a literal, so the CallerMemberName default is unused. Each
        /// assignment raises the event even if the value is unchanged.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        /// <summary>
        /// Because the join uses USING (phulucid), the result has a single phulucid column that
        /// both header and detail share.
        /// </summary>
        public Int32 phulucid
        {
            get { return _phulucid; }
            set { _phulucid = value; OnPropertyChanged("phulucid"); }
        }
        public Int32 phuluctypeid
        {
            get { return _phuluctypeid; }
            set { _phuluctypeid = value; OnPropertyChanged("phuluctypeid"); }
        }
        public String phuluctypecode
        {
            get { return _phuluctypecode; }
            set { _phuluctypecode = value; OnPropertyChanged("phuluctypecode"); }
        }
        public Boolean phuluctypeenable
        {
            get { return _phuluctypeenable; }
            set { _phuluctypeenable = value; OnPropertyChanged("phuluctypeenable"); }
        }
        public String phuluctypename
        {
            get { return _phuluctypename; }
            set { _phuluctypename = value; OnPropertyChanged("phuluctypename"); }
        }
        public Boolean phuluctypeshow
        {
            get { return _phuluctypeshow; }
            set { _phuluctypeshow = value; OnPropertyChanged("phuluctypeshow"); }
        }
        public String quyetdinh
        {
            get { return _quyetdinh; }
            set { _quyetdinh = value; OnPropertyChanged("quyetdinh"); }
        }
        public Int32 ngayquyetdinh
        {
            get { return _ngayquyetdinh; }
            set { _ngayquyetdinh = value; OnPropertyChanged("ngayquyetdinh"); }
        }
        public Int32 ngaybatdau
        {
            get { return _ngaybatdau; }
            set { _ngaybatdau = value; OnPropertyChanged("ngaybatdau"); }
        }
        public Int32 ngayketthuc
        {
            get { return _ngayketthuc; }
            set { _ngayketthuc = value; OnPropertyChanged("ngayketthuc"); }
        }
        public String phulucso
        {
            get { return _phulucso; }
            set { _phulucso = value; OnPropertyChanged("phulucso"); }
        }
        public String veviec
        {
            get { return _veviec; }
            set { _veviec = value; OnPropertyChanged("veviec"); }
        }
        public Int32 ngayphuluc
        {
            get { return _ngayphuluc; }
            set { _ngayphuluc = value; OnPropertyChanged("ngayphuluc"); }
        }
        public Int32 ngayhieuluc
        {
            get { return _ngayhieuluc; }
            set { _ngayhieuluc = value; OnPropertyChanged("ngayhieuluc"); }
        }
        public String nhacungcapehccode
        {
            get { return _nhacungcapehccode; }
            set { _nhacungcapehccode = value; OnPropertyChanged("nhacungcapehccode"); }
        }
        public Int32 nhacungcapehcid
        {
            get { return _nhacungcapehcid; }
            set { _nhacungcapehcid = value; OnPropertyChanged("nhacungcapehcid"); }
        }
        public Int32 ngayhethan
        {
            get { return _ngayhethan; }
            set { _ngayhethan = value; OnPropertyChanged("ngayhethan"); }
        }
        public Int32 thuocid
        {
            get { return _thuocid; }
            set { _thuocid = value; OnPropertyChanged("thuocid"); }
        }
        public String thuoccode
        {
            get { return _thuoccode; }
            set { _thuoccode = value; OnPropertyChanged("thuoccode"); }
        }
        public Double soluong
        {
            get { return _soluong; }
            set { _soluong = value; OnPropertyChanged("soluong"); }
        }
        public Double dongia
        {
            get { return _dongia; }
            set { _dongia = value; OnPropertyChanged("dongia"); }
        }
        /// <summary>
        /// thanhtien is not recomputed from soluong and dongia. Each is set on its own, and a
        /// mismatch is kept as assigned.
        /// </summary>
        public Double thanhtien
        {
            get { return _thanhtien; }
            set { _thanhtien = value; OnPropertyChanged("thanhtien"); }
        }
        #endregion
        public static IEnumerable<tb_phuluc> getPhuluc()
        {
            // The left join keeps a header with no detail rows as one row with null detail
            // columns. A header with n details yields n rows, sorted by phulucdetalid descending.
            var CommandSql = "SELECT * FROM tb_phuluc left join tb_phulucdetal using (phulucid) ORDER BY phulucdetalid DESC;";
            // When dcDuoc.query returns false, the method returns an empty sequence rather than
            // null.
            if (dcDuoc.query(CommandSql, out IEnumerable<tb_phuluc> result))
            {
                return result;
            }
            return Enumerable.Empty<tb_phuluc>();
        }
    }
}
