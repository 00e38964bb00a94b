/*
 * Runs Dapper queries and commands on one Npgsql connection held in a static field and shared by
 * every caller. The constructor only sets that static connection, so an instance must be created
 * before any static method is called. Each new instance replaces the connection for all callers.
 */
using System.Collections.Generic;
using Npgsql;
using System.Data;
using Dapper;

namespace NhaCungCapDuoc
{
    class dcDuoc
    {
        private static NpgsqlConnection _ConnectDB;
        public static NpgsqlConnection connectDB
        {
            get { return _ConnectDB; }
            set { _ConnectDB = value; }
        }

        public dcDuoc(string connectString)
        {
            connectDB = new NpgsqlConnection(connectString);
        }
        /// <summary>
        /// Retries only while the connection is not Open. If a call fails on an open connection,
        /// the loop ends at once and returns false. On a closed connection it stops after 20
        /// failures. Exceptions are discarded.
        /// </summary>
        public static bool query<T>(string sql, out IEnumerable<T> dataReturn, object data = null)
        {
            int ketnoi = 0;
            do
            {
                try
                {
                    if (data == null)
                    {
                        dataReturn = connectDB.Query<T>(sql);
                    }
                    else
                    {
                        dataReturn = connectDB.Query<T>(sql, data);
                    }
                    return true;
                }
                catch
                {
                    ketnoi++;
                    if (ketnoi == 20) break;
                }
            } while (connectDB.State != ConnectionState.Open);
            // On failure the out value is null, not an empty sequence.
            dataReturn = null;
            return false;
        }
        /// <summary>
        /// Same retry rule as query. The affected-row count from Dapper is not returned, only
        /// whether the call succeeded.
        /// </summary>
        public static bool Execute(string sql, object data = null)
        {
            int ketnoi = 0;
            do
            {
                try
                {
                    if (data == null)
                    {

                        connectDB.Execute(sql);
                    }
                    else
                    {
                        connectDB.Execute(sql, data);
                    }
                    return true;
                }
                catch
                {
                    ketnoi++;
                    if (ketnoi == 20) break;
                }
            } while (connectDB.State != ConnectionState.Open);
            return false;
        }
    }
}
