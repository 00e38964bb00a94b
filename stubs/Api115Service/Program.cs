// Stand-in for the HIS's API 115 service, another system's: answers the two calls Form1 makes,
// /nghiemthu and /traluyke, with JSON arrays named as cl_nghiemthu's properties, computed by SQL
// from the HIS database (privetix.sql). Its address and the database are the program's own settings.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using Dapper;
using Npgsql;

namespace Api115Service
{
    static class Program
    {
        // the value accepted for the decision's supplier under that decision before the month
        const string Luyke = @"(select coalesce(sum(d2.finish_soluong * d2.medicine_gia), 0)
            from tb_medicinebill b2 join tb_medicinedata d2 using (medicinebillid)
            where b2.medicine_nhacungcapid = q.medicine_nhacungcapid and d2.quyetdinhtrungthau = q.soquyetdinh
            and b2.dm_medicinebilltypeid = 7 and b2.dm_medicinebillstatusid = 4 and b2.medicineinvoicedate < @thangnay) as luyke";

        const string Nghiemthu = @"select *, " + Luyke + @"
            from tb_medicinebill b join tb_medicinedata d using (medicinebillid) join tb_medicine using (medicineid)
            join tb_nhacungcap using (medicine_nhacungcapid) join tb_quyetdinhthau q using (medicine_nhacungcapid)
            where q.soquyetdinh = d.quyetdinhtrungthau and b.dm_medicinebilltypeid = 7 and b.dm_medicinebillstatusid = 4
            and b.medicineinvoicedate >= @thangnay and b.medicineinvoicedate < @thangnay + interval '1 month'
            order by medicinebillid, medicinedataid";

        const string Traluyke = @"select *, " + Luyke + @" from tb_quyetdinhthau q
            where q.soquyetdinh like @soquyetdinh and q.ngayhieuluc_to = @hieulucden
            order by soquyetdinh, medicine_nhacungcapid";

        static void Main()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(ConfigurationManager.AppSettings["api115"].TrimEnd('/') + "/");
            listener.Start();
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Answer(context, 200, Query(context.Request));
                }
                catch (Exception e)
                {
                    Answer(context, 400, e.Message);
                }
            }
        }

        static string Query(HttpListenerRequest request)
        {
            // the raw query, so that '|', '%' and '/' of a decision's number reach the SQL as sent
            var query = request.RawUrl.Split(new[] { '?' }, 2).Skip(1).DefaultIfEmpty("").First()
                .Split('&').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2)
                .ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1]));
            var thangnay = new DateTime(int.Parse(query["nam"]), int.Parse(query["thang"]), 1);
            string sql;
            object parameters;
            switch (request.Url.AbsolutePath.Split('/').Last())
            {
                case "nghiemthu":
                    sql = Nghiemthu;
                    parameters = new { thangnay };
                    break;
                case "traluyke":
                    sql = Traluyke;
                    parameters = new { thangnay, soquyetdinh = query["soquyetdinh"], hieulucden = DateTime.ParseExact(query["hieulucden"], "yyyyMMdd", null) };
                    break;
                default:
                    throw new ArgumentException("unknown call " + request.Url.AbsolutePath);
            }
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["privetix"].ConnectionString))
            {
                var rows = connection.Query(sql, parameters).Cast<IDictionary<string, object>>();
                return JsonSerializer.Serialize(rows);
            }
        }

        static void Answer(HttpListenerContext context, int status, string body)
        {
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
