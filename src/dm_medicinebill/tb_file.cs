/*
 * Represents a stored file row with notifying properties. getall loads only the newest file for
 * each file type, using one SQL query run through dcDuoc.query.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace NhaCungCapDuoc
{
    public class tb_file : INotifyPropertyChanged
    {
        private Int32 _fileid;
        private Int32 _filetypeid;
        private String _filetypename;
        /// <summary>
        /// The setter keeps the array reference it is given. The event reports only a reassignment,
        /// not edits to the array's bytes.
        /// </summary>
        private Byte[] _filevalue;
        private String _filename;
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        public Int32 fileid
        {
            get { return _fileid; }
            set { _fileid = value; OnPropertyChanged("fileid"); }
        }
        public Int32 filetypeid
        {
            get { return _filetypeid; }
            set { _filetypeid = value; OnPropertyChanged("filetypeid"); }
        }
        public String filetypename
        {
            get { return _filetypename; }
            set { _filetypename = value; OnPropertyChanged("filetypename"); }
        }
        public Byte[] filevalue
        {
            get { return _filevalue; }
            set { _filevalue = value; OnPropertyChanged("filevalue"); }
        }
        public String filename
        {
            get { return _filename; }
            set { _filename = value; OnPropertyChanged("filename"); }
        }
        public static IEnumerable<tb_file> getall()
        {
            // For each file type, the lateral subquery sorts that type's files by fileid
            // descending and keeps one, so the highest fileid wins. A type with no file yields no
            // row, because the join is inner.
            var CommandSql = "select * from tb_filetype it join LATERAL (SELECT * FROM tb_file bd  WHERE it.filetypeid = bd.filetypeid  ORDER BY bd.fileid DESC LIMIT 1) as er  on true;";
            if (dcDuoc.query(CommandSql, out IEnumerable<tb_file> result))
            {
                return result;
            }
            // A false result from dcDuoc.query gives an empty sequence, never null.
            return Enumerable.Empty<tb_file>();
        }
    }
}
