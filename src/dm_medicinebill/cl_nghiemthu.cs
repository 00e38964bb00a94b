/*
 * Holds one record as a set of notifying properties. Each backed property writes its field and
 * then raises PropertyChanged with its own name through OnPropertyChanged, so bound views refresh
 * after every assignment. The three auto-properties at the end skip that path and raise nothing.
 * No property checks its value or derives it from another.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace NhaCungCapDuoc
{
    /// <summary>
    /// The class has no constructor, so numbers start at 0, strings at null and DateTime members at
    /// DateTime.MinValue until they are assigned.
    /// </summary>
    public class cl_nghiemthu : INotifyPropertyChanged
    {
        #region properties
        /// <summary>
        /// Each backing field is read and written only through its same-named property, which keeps
        /// change notification in step with the stored value.
        /// </summary>
        private Double _luyke;
        private Double _tongthautheonha;
        private Int32 _dm_medicinebilltypeid;
        private Int32 _dm_medicinebillstatusid;
        private Int32 _medicinethau_billid;
        private String _medicineinvoicecode;
        /// <summary>
        /// An unset DateTime holds DateTime.MinValue rather than null, because the type is not
        /// nullable. Code that needs to detect "no value" has to test for that value.
        /// </summary>
        private DateTime _medicineinvoicedate;
        private Int32 _medicineid;
        private String _medicinename;
        private Double _medicine_gia;
        private Double _soluong;
        private Double _finish_soluong;
        private Double _finish_thanhtien;
        private String _serviceunit;
        private String _medicine_nongdo;
        private String _medicine_hamluong;
        private String _listmedicinehoatchat;
        private String _medicine_quycachdonggoi;
        private String _medicine_hangsanxuatname;
        private String _medicine_nuocsanxuatname;
        private String _sohopdong;
        private String _soquyetdinh;
        private DateTime _ngayquyetdinh;
        private DateTime _ngayhieuluc_from;
        private DateTime _ngayhieuluc_to;
        private Int32 _medicine_nhacungcapid;
        private String _medicine_nhacungcapname;
        private String _medicine_nhacungcapaddess;
        private String _medicie_nhacungcap_masothue;
        private String _medicine_nhacungcapphone;
        private String _medicine_nhacungcapghichu;
        private String _email;
        private String _sotaikhoan;
        private String _nganhang;
        private String _mathongtinthau;
        private Int32 _medicinebillid;
        /// <summary>
        /// Raised synchronously from each backed setter, on the thread doing the assignment. With
        /// no subscribers, the null-conditional call does nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName would supply the calling property's name, but every setter here passes
        /// its name as a literal, so the default is never used.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public Double luyke
        {
            get { return _luyke; }
            // The event fires even when the new value equals the old one, because no comparison is
            // made before raising it.
            set { _luyke = value; OnPropertyChanged("luyke"); }
        }
        /// <summary>
        /// luyke and tongthautheonha are stored doubles. Nothing in this class adds to them or
        /// compares against them.
        /// </summary>
        public Double tongthautheonha
        {
            get { return _tongthautheonha; }
            set { _tongthautheonha = value; OnPropertyChanged("tongthautheonha"); }
        }
        public Int32 dm_medicinebilltypeid
        {
            get { return _dm_medicinebilltypeid; }
            set { _dm_medicinebilltypeid = value; OnPropertyChanged("dm_medicinebilltypeid"); }
        }
        public Int32 dm_medicinebillstatusid
        {
            get { return _dm_medicinebillstatusid; }
            set { _dm_medicinebillstatusid = value; OnPropertyChanged("dm_medicinebillstatusid"); }
        }
        public Int32 medicinethau_billid
        {
            get { return _medicinethau_billid; }
            set { _medicinethau_billid = value; OnPropertyChanged("medicinethau_billid"); }
        }
        public String medicineinvoicecode
        {
            get { return _medicineinvoicecode; }
            set { _medicineinvoicecode = value; OnPropertyChanged("medicineinvoicecode"); }
        }
        /// <summary>
        /// The full DateTime is stored, time part included. Nothing truncates it to a date.
        /// </summary>
        public DateTime medicineinvoicedate
        {
            get { return _medicineinvoicedate; }
            set { _medicineinvoicedate = value; OnPropertyChanged("medicineinvoicedate"); }
        }
        public Int32 medicineid
        {
            get { return _medicineid; }
            set { _medicineid = value; OnPropertyChanged("medicineid"); }
        }
        public String medicinename
        {
            get { return _medicinename; }
            set { _medicinename = value; OnPropertyChanged("medicinename"); }
        }
        /// <summary>
        /// medicine_gia is a Double, so large or fractional amounts are subject to binary
        /// floating-point rounding.
        /// </summary>
        public Double medicine_gia
        {
            get { return _medicine_gia; }
            set { _medicine_gia = value; OnPropertyChanged("medicine_gia"); }
        }
        public Double soluong
        {
            get { return _soluong; }
            set { _soluong = value; OnPropertyChanged("soluong"); }
        }
        /// <summary>
        /// soluong, finish_soluong and finish_thanhtien are independent. Setting one never updates
        /// another, so any total has to be assigned by the caller.
        /// </summary>
        public Double finish_soluong
        {
            get { return _finish_soluong; }
            set { _finish_soluong = value; OnPropertyChanged("finish_soluong"); }
        }
        public Double finish_thanhtien
        {
            get { return _finish_thanhtien; }
            set { _finish_thanhtien = value; OnPropertyChanged("finish_thanhtien"); }
        }
        public String serviceunit
        {
            get { return _serviceunit; }
            set { _serviceunit = value; OnPropertyChanged("serviceunit"); }
        }
        public String medicine_nongdo
        {
            get { return _medicine_nongdo; }
            set { _medicine_nongdo = value; OnPropertyChanged("medicine_nongdo"); }
        }
        public String medicine_hamluong
        {
            get { return _medicine_hamluong; }
            set { _medicine_hamluong = value; OnPropertyChanged("medicine_hamluong"); }
        }
        public String listmedicinehoatchat
        {
            get { return _listmedicinehoatchat; }
            set { _listmedicinehoatchat = value; OnPropertyChanged("listmedicinehoatchat"); }
        }
        public String medicine_quycachdonggoi
        {
            get { return _medicine_quycachdonggoi; }
            set { _medicine_quycachdonggoi = value; OnPropertyChanged("medicine_quycachdonggoi"); }
        }
        public String medicine_hangsanxuatname
        {
            get { return _medicine_hangsanxuatname; }
            set { _medicine_hangsanxuatname = value; OnPropertyChanged("medicine_hangsanxuatname"); }
        }
        public String medicine_nuocsanxuatname
        {
            get { return _medicine_nuocsanxuatname; }
            set { _medicine_nuocsanxuatname = value; OnPropertyChanged("medicine_nuocsanxuatname"); }
        }
        public String sohopdong
        {
            get { return _sohopdong; }
            set { _sohopdong = value; OnPropertyChanged("sohopdong"); }
        }
        public String soquyetdinh
        {
            get { return _soquyetdinh; }
            set { _soquyetdinh = value; OnPropertyChanged("soquyetdinh"); }
        }
        /// <summary>
        /// ngayquyetdinh is a DateTime here, while tb_phuluc holds a same-named Int32, so values
        /// cannot be copied between the two without conversion.
        /// </summary>
        public DateTime ngayquyetdinh
        {
            get { return _ngayquyetdinh; }
            set { _ngayquyetdinh = value; OnPropertyChanged("ngayquyetdinh"); }
        }
        public DateTime ngayhieuluc_from
        {
            get { return _ngayhieuluc_from; }
            set { _ngayhieuluc_from = value; OnPropertyChanged("ngayhieuluc_from"); }
        }
        /// <summary>
        /// ngayhieuluc_from and ngayhieuluc_to are not checked against each other, so a to earlier
        /// than from is accepted.
        /// </summary>
        public DateTime ngayhieuluc_to
        {
            get { return _ngayhieuluc_to; }
            set { _ngayhieuluc_to = value; OnPropertyChanged("ngayhieuluc_to"); }
        }
        public Int32 medicine_nhacungcapid
        {
            get { return _medicine_nhacungcapid; }
            set { _medicine_nhacungcapid = value; OnPropertyChanged("medicine_nhacungcapid"); }
        }
        public String medicine_nhacungcapname
        {
            get { return _medicine_nhacungcapname; }
            set { _medicine_nhacungcapname = value; OnPropertyChanged("medicine_nhacungcapname"); }
        }
        /// <summary>
        /// The notification string repeats the member's spelling exactly as declared,
        /// medicine_nhacungcapaddess. Renaming the property without editing the literal would make
        /// listeners receive a name that no longer exists.
        /// </summary>
        public String medicine_nhacungcapaddess
        {
            get { return _medicine_nhacungcapaddess; }
            set { _medicine_nhacungcapaddess = value; OnPropertyChanged("medicine_nhacungcapaddess"); }
        }
        /// <summary>
        /// The same rule holds for medicie_nhacungcap_masothue: the literal and the property name
        /// must stay identical.
        /// </summary>
        public String medicie_nhacungcap_masothue
        {
            get { return _medicie_nhacungcap_masothue; }
            set { _medicie_nhacungcap_masothue = value; OnPropertyChanged("medicie_nhacungcap_masothue"); }
        }
        public String medicine_nhacungcapphone
        {
            get { return _medicine_nhacungcapphone; }
            set { _medicine_nhacungcapphone = value; OnPropertyChanged("medicine_nhacungcapphone"); }
        }
        public String medicine_nhacungcapghichu
        {
            get { return _medicine_nhacungcapghichu; }
            set { _medicine_nhacungcapghichu = value; OnPropertyChanged("medicine_nhacungcapghichu"); }
        }
        public String email
        {
            get { return _email; }
            set { _email = value; OnPropertyChanged("email"); }
        }
        public String sotaikhoan
        {
            get { return _sotaikhoan; }
            set { _sotaikhoan = value; OnPropertyChanged("sotaikhoan"); }
        }
        public String nganhang
        {
            get { return _nganhang; }
            set { _nganhang = value; OnPropertyChanged("nganhang"); }
        }
        public String mathongtinthau
        {
            get { return _mathongtinthau; }
            set { _mathongtinthau = value; OnPropertyChanged("mathongtinthau"); }
        }
        /// <summary>
        /// medicinebillid and medicinethau_billid are separate values, and no link is kept between
        /// them.
        /// </summary>
        public Int32 medicinebillid
        {
            get { return _medicinebillid; }
            set { _medicinebillid = value; OnPropertyChanged("medicinebillid"); }
        }
        /// <summary>
        /// daidien, chucvu and uyquyen are auto-properties with no notification, so a view bound to
        /// them will not refresh if they change after binding.
        /// </summary>
        public String daidien { get; set; }
        public String chucvu { get; set; }
        public String uyquyen { get; set; }
        #endregion
    }
}
