/*
 * Sends a GET request to the given URL with RestSharp and returns either the response body or the
 * name of the status code. The same namespace also declares donEHC, a plain property bag with no
 * behaviour. Its fields cover a service line (ids, code, name, quantity, usage text, unit)
 * together with patient, treatment, staff and department values.
 */
using RestSharp;
using System;
using System.Net;

namespace NhaCungCapDuoc
{
    public class Api115
    {
        public static string Gethtml(string httprequest)
        {
            // A new client is made on each call with no base URL, so the argument must be a full
            // absolute URL, and the request uses RestSharp's default GET method.
            var client = new RestClient();
            var request = new RestRequest(httprequest);
            var response = client.Execute(request);
            // Callers get a string either way: a body on 200, otherwise the enum name such as
            // "NotFound", so a failure can look like content.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return response.Content;
            }
            else
                return response.StatusCode.ToString();
        }
    }
    /// <summary>
    /// Only auto-properties, so unset values keep their defaults, e.g. medicinebillusedate is
    /// DateTime.MinValue.
    /// </summary>
    public class donEHC
    {
        public int servicedataid { get; set; }
        public int serviceid { get; set; }
        public string servicecode { get; set; }
        public string servicename { get; set; }
        public double thuoc_soluong { get; set; }
        public string thuoc_huongdansudung { get; set; }
        public string serviceunit { get; set; }
        public string treatmentcode { get; set; }
        public string patientcode { get; set; }
        public string patientaddress { get; set; }
        public int patientrecordid { get; set; }
        public int userid_bacsi { get; set; }
        public string patientname { get; set; }
        public int khoachucnangid { get; set; }
        public string nhanviencode { get; set; }
        public string nhanvienname { get; set; }
        public string departmentname { get; set; }
        public string cchn { get; set; }
        public DateTime medicinebillusedate { get; set; }
    }
}
