/*
 * Splits on any of the given characters, drops empty pieces and rejoins them with newVal, so a run
 * of separators becomes one.
 */
using System;

namespace NhaCungCapDuoc
{
    public static class ExtensionMethods
    {
        public static string Replace(this string s, char[] separators, string newVal)
        {
            string[] temp = s.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            return String.Join(newVal, temp);
        }
    }
}
