/*
 * Reads and writes NPOI sheet cells. getIndex finds a column by matching header text in a row, and
 * getCellString or getCellNumber then read that column index from a data row. setCellValue picks
 * the SetCellValue overload from the runtime type of a boxed value. A column that is not found
 * gives -1, which matches no cell, so the reads fall back to "" or 0 rather than failing.
 */
using System;
using NPOI.SS.UserModel;

namespace NhaCungCapDuoc
{
    public class Excel
    {
        /// <summary>
        /// Returns the first cell, in the row's stored cell order, whose text equals the trimmed
        /// name exactly and case-sensitively. The cell text itself is not trimmed, numeric cells
        /// compare through ToString (5 becomes "5"), and formula or boolean cells read as "".
        /// </summary>
        public static int getIndex(IRow row, string name)
        {
            foreach (ICell cell in row.Cells)
            {
                string value = "";
                switch (cell.CellType)
                {
                    case CellType.Blank:
                        value = "";
                        break;
                    case CellType.Numeric:
                        value = cell.NumericCellValue.ToString();
                        break;
                    case CellType.String:
                        value = cell.StringCellValue;
                        break;
                    case CellType.Error:
                        value = "";
                        break;
                    case CellType.Unknown:
                        value = "";
                        break;
                    default:
                        value = "";
                        break;
                }
                // A name that is empty or only spaces matches the first blank, error, formula or
                // boolean cell present in the row.
                if (value == name.Trim())
                {
                    return cell.ColumnIndex;
                }
            }
            return -1;
        }
        public static void setCellValue(ICell cell, object val)
        {
            // A null val throws here. Types with no case fall to the default and write text, e.g.
            // a float writes "Unknow - Single". Any class other than string writes the literal
            // "Object".
            TypeCode id = Type.GetTypeCode(val.GetType());
            switch (id)
            {
                case TypeCode.Decimal:
                case TypeCode.Double: cell.SetCellValue(Convert.ToDouble(val)); break;
                // Boxed ints must be unboxed to their exact type before widening to double, and
                // Int64 values above 2^53 lose precision.
                case TypeCode.Int32: cell.SetCellValue((Double)(Int32)val); break;
                case TypeCode.String: cell.SetCellValue((String)val); break;
                case TypeCode.Int64: cell.SetCellValue((Double)(Int64)val); break;
                case TypeCode.DateTime: cell.SetCellValue((DateTime)val); break;
                case TypeCode.Boolean: cell.SetCellValue((Boolean)val); break;
                case TypeCode.Object: cell.SetCellValue("Object"); break;
                default: cell.SetCellValue(string.Format("Unknow - {0}", id)); break;
            }
        }
        /// <summary>
        /// Scans the row's existing cells, so a missing cell or index -1 returns "". Formula cells
        /// use the cached result stored in the file, and numbers format with the current culture.
        /// </summary>
        public static string getCellString(IRow row, int index)
        {
            foreach (ICell cell in row.Cells)
            {
                if (cell.ColumnIndex == index)
                {
                    switch (cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType)
                    {
                        case CellType.Blank:
                            return "";
                        case CellType.Numeric:
                            return cell.NumericCellValue.ToString();
                        case CellType.String:
                            return cell.StringCellValue;
                        case CellType.Error:
                            return "";
                        case CellType.Unknown:
                            return "";
                        default:
                            return "";
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Blank, error, boolean, missing and unparsable cells all give 0, so 0 cannot be told
        /// apart from an absent value. Text such as "12abc" gives 0, and parsing follows the
        /// current culture.
        /// </summary>
        public static double getCellNumber(IRow row, int index)
        {
            foreach (ICell cell in row.Cells)
            {
                if (cell.ColumnIndex == index)
                {
                    switch (cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType)
                    {
                        case CellType.Blank:
                            return 0;
                        case CellType.Numeric:
                            return cell.NumericCellValue;
                        case CellType.String:
                            if (double.TryParse(cell.StringCellValue, out double numb))
                                return numb;
                            else
                                return 0;
                        case CellType.Error:
                            return 0;
                        case CellType.Unknown:
                            return 0;
                        default:
                            return 0;
                    }
                }
            }
            return 0;
        }
    }
}
