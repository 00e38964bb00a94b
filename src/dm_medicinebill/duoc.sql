-- The program's own database (duoc): the files of each file type and the contract annexes with their lines.
create table tb_filetype (
    filetypeid serial primary key,
    filetypename text
);

create table tb_file (
    fileid serial primary key,
    filetypeid int references tb_filetype,
    filename text,
    filevalue bytea
);

create table tb_phuluc (
    phulucid serial primary key,
    phuluctypeid int,
    phuluctypecode text,
    phuluctypeenable boolean,
    phuluctypename text,
    phuluctypeshow boolean,
    quyetdinh text,
    ngayquyetdinh int, -- yyyyMMdd, as the other dates
    ngaybatdau int,
    ngayketthuc int,
    phulucso text,
    veviec text,
    ngayphuluc int,
    ngayhieuluc int,
    nhacungcapehccode text,
    nhacungcapehcid int,
    ngayhethan int
);

create table tb_phulucdetal (
    phulucdetalid serial primary key,
    phulucid int references tb_phuluc,
    thuocid int,
    thuoccode text,
    soluong double precision,
    dongia double precision,
    thanhtien double precision
);
