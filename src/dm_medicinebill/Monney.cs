/*
 * Turns amounts into Vietnamese text. chuyenChu and AmountInWords cut the number into three-digit
 * groups starting from the lowest, spell each group through chuyenChuNghin using the digit words
 * in soThuTu, and add the group suffix. chuyenChu also returns the digits with a dot every three
 * places followed by " đ". Amount formats a double with the same dots and keeps a nonzero fraction
 * after a comma.
 */
using System;
using System.Linq;

namespace NhaCungCapDuoc
{
    public class Monney
    {
        static string[] soThuTu = new string[] { " không", " một", " hai", " ba", " bốn", " năm", " sáu", " bảy", " tám", " chín" };
        // Hàm chuyển số thành 1.000.000 đ và thành chữ tiếng Việt
        public static string[] chuyenChu(int input)
        {
            string[] result = new string[2];
            string chu = "";
            string inputStr = input.ToString();

            // Dots are inserted from the right: 1234567 becomes 1234.567 and then 1.234.567. With
            // three digits or fewer the loop does not run.
            for (int i = inputStr.Count() - 3; i > 0; i -= 3)
            {
                inputStr = inputStr.Insert(i, ".");
            }

            string[] hauTo = new string[] { "", " nghìn", " triệu", " tỷ" };
            var so = input;
            // Each pass takes input % 1000 and then divides by 1000, and a zero group adds
            // nothing. Four suffixes reach up to tỷ.
            for (int i = 0; i < hauTo.Length; i++)
            {
                so = input % 1000;
                if (so > 0)
                    chu = chuyenChuNghin(so) + hauTo[i] + chu;

                input = input / 1000;
            }
            // The order matters. For 15, " một mươi năm" becomes " một mươi lăm" and then " mười
            // lăm".
            var kq = chu.Replace("mươi năm", "mươi lăm").Replace("một mươi", "mười");
            kq = kq + " đồng";
            // Every spelled group starts with a space, so Substring(1, 1) is the first letter. An
            // input of 0 gives "Đồng".
            kq = kq.Substring(1, 1).ToUpper() + kq.Substring(2);

            result[0] = inputStr + " đ";
            result[1] = kq;
            return result;
        }
        // Số thành chữ
        public static string AmountInWords(long input)
        {
            string chu = "";
            string[] hauTo = new string[] { "", " nghìn", " triệu", " tỷ" };
            var so = input;
            // Only four groups are read, so digits of a long at 10^12 or above are never spelled.
            for (int i = 0; i < hauTo.Length; i++)
            {
                so = input % 1000;
                if (so > 0)
                    chu = chuyenChuNghin(so) + hauTo[i] + chu;

                input = input / 1000;
            }
            // Unlike chuyenChu, this also turns "mươi một" into "mươi mốt" and "mươi bốn" into
            // "mươi tư".
            var kq = chu.Replace("mươi năm", "mươi lăm").Replace("một mươi", "mười").Replace("mươi một", "mươi mốt").Replace("mươi bốn", "mươi tư");
            kq = kq + " đồng";
            return kq.Substring(1, 1).ToUpper() + kq.Substring(2);
        }
        // chuyển số hàng nghin
        private static string chuyenChuNghin(long input)
        {
            string[] sohauto = new string[] { "", " mươi", " trăm" };
            string chuso = "";
            for (int i = 0; i < sohauto.Length; i++)
            {
                // 105 traces as " năm", then " linh năm" because the tens digit is zero, then "
                // một trăm linh năm".
                var chu = input % 10;
                if (chu != 0)
                    chuso = soThuTu[chu] + sohauto[i] + chuso;
                else if (i == 1 && chuso != "" && input > 9)
                    chuso = " linh" + chuso;
                input = input / 10;
            }
            return chuso;
        }
        /// <summary>
        /// Format hàm tiền không thêm phẩy
        /// </summary>
        public static string Amount(double input)
        {
            var inputSegment = input.ToString().Trim().Split(',', '.');
            if (inputSegment.Length > 0)
            {
                string result = inputSegment[0];
                for (int i = result.Length - 3; i > 0; i -= 3)
                {
                    if (i - 1 > -1)
                    {
                        // Stops before a dot could follow a leading minus: "-123" stays "-123",
                        // while "-1234" becomes "-1.234".
                        if (result[i - 1] == '-')
                        {
                            break;
                        }
                    }
                    result = result.Insert(i, ".");
                }

                if (inputSegment.Length == 2)
                {
                    // A fraction is added after a comma only when it parses as an int and is
                    // nonzero.
                    if (int.TryParse(inputSegment[1], out int su))
                    {
                        if (su != 0)
                        {
                            result += ",";
                            result += inputSegment[1];
                        }
                    }
                }
                return result;
            }
            else
                return "";
        }
    }
}
