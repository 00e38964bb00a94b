-- Stand-in for the HIS database (privetix), another system's: in its plainest form, the tables and columns
-- that Form1's own query names and that the API 115 stand-in answers from.
create table tb_medicine (
    medicineid serial primary key,
    medicinename text,
    serviceunit text,
    medicine_hamluong text,
    medicine_nongdo text,
    listmedicinehoatchat text,
    medicine_quycachdonggoi text,
    medicine_hangsanxuatname text,
    medicine_nuocsanxuatname text
);

create table tb_nhacungcap (
    medicine_nhacungcapid serial primary key,
    medicine_nhacungcapname text,
    medicine_nhacungcapaddess text,
    medicie_nhacungcap_masothue text,
    medicine_nhacungcapphone text,
    medicine_nhacungcapghichu text, -- representative|title|authorisation
    email text,
    sotaikhoan text,
    nganhang text
);

-- the award decisions per supplier; an annex decision's number is '<parent number>|<text>|<annex number>'
create table tb_quyetdinhthau (
    soquyetdinh text,
    medicine_nhacungcapid int references tb_nhacungcap,
    ngayquyetdinh date,
    ngayhieuluc_from date,
    ngayhieuluc_to date,
    sohopdong text,
    tongthautheonha double precision,
    primary key (soquyetdinh, medicine_nhacungcapid)
);

create table tb_medicinebill (
    medicinebillid serial primary key,
    dm_medicinebilltypeid int,
    dm_medicinebillstatusid int,
    medicine_nhacungcapid int references tb_nhacungcap,
    medicineinvoicecode text,
    medicineinvoicedate date
);

create table tb_medicinedata (
    medicinedataid serial primary key,
    medicinebillid int references tb_medicinebill,
    medicineid int references tb_medicine,
    quyetdinhtrungthau text,
    soluong double precision,
    finish_soluong double precision,
    medicine_gia double precision
);
