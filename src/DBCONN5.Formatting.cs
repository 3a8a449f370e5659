/*
 * Builds parameterized WHERE text, converts values to Int64, maps type codes to labels, and
 * formats numbers with digit grouping and rounding, logging caught errors to err.log.
 * Diagram_where_pra puts its values on the shared Oledbcomm, so the query that uses the returned
 * text must run on that command before another call clears them. com takes its decimal places and
 * rounding mode from the price or unit settings and hands rounding to Roundup or Mathup. com_clong
 * also uses those two for whole numbers, and decom removes the grouping commas.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

namespace selvalin
{
    public partial class DBCONN5
    {
        private string Diagram_where_pra(string[] column_name, string[] where, bool day_check)
        {
            string result = "";
            int chk = 0;

            try
            {
                // Parameters are added in the order their placeholders appear in the text, which
                // matters because OleDb binds them by position, not by name.
                Oledbcomm.Parameters.Clear();
                for (int i = 0; i < column_name.Length; i++)
                {

                    // "and " is added only after an earlier column has already written a condition
                    // and this column has a non-empty bound.
                    if (result != "" && (where[i * 2] != "" || where[i * 2 + 1] != ""))
                    {
                        result += "and ";
                    }

                    if (where[i * 2] == where[i * 2 + 1] && where[i * 2] != "")
                    {
                        // With day_check set, the first column is a date. Its bounds become
                        // make_start and make_end day limits, written into the text as yyyy-MM-dd
                        // cdate literals (the first ten characters of the "u" format) rather than
                        // passed as parameters.
                        if (i == 0 && day_check != false)
                        {
                            result += "(" + column_name[i] + " between cdate('" + make_start(Convert.ToDateTime(where[i * 2]), "day").ToString("u").Substring(0, 10) + "') and cdate('" + make_end(Convert.ToDateTime(where[i * 2 + 1]), "day").ToString("u").Substring(0, 10) + "'))";
                        }
                        else
                        {
                            // The name is built by string concatenation, not addition: column 1
                            // gives "@10".
                            Oledbcomm.Parameters.Add("@" + i + 0, where[i * 2]);
                            result += "(" + column_name[i] + "=@" + i + 0 + ") ";
                        }

                        chk = 1;
                    }
                    else if (where[i * 2] != where[i * 2 + 1])
                    {
                        if (i == 0 && day_check != false)
                        {
                            result += "(" + column_name[i] + " between cdate('" + make_start(Convert.ToDateTime(where[i * 2]), "day").ToString("u").Substring(0, 10) + "') and cdate('" + make_end(Convert.ToDateTime(where[i * 2 + 1]), "day").ToString("u").Substring(0, 10) + "'))";
                        }
                        else
                        {
                            // Suffixes 1 and 2 keep these names apart from the equality name of
                            // the same column, so column 2 gives "@21" and "@22".
                            Oledbcomm.Parameters.Add("@" + i + 1, where[i * 2]);
                            Oledbcomm.Parameters.Add("@" + i + 2, where[i * 2 + 1]);
                            result += "(" + column_name[i] + " between @" + i + 1 + " and @" + i + 2 + ") ";
                        }

                        chk = 1;
                    }
                    else
                    {
                        // Two empty bounds add no condition and, by the check above, no "and "
                        // either.
                        result += "";
                        chk = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure, such as an unreadable date bound, is logged, and the text and
                // parameters built up to that point are kept.
                exception(ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// Matches the code as an exact string. Codes 3 to 6 share labels with 9 to 12, and the
        /// empty string gives an empty label. Any other value, null included, falls through to the
        /// label of code "1".
        /// </summary>
        public String c_sub_type(String type_code)
        {
            try
            {
                if (type_code == "")
                    return "";
                if (type_code == "1")
                    return "매출";
                else if (type_code == "2")
                    return "반품출";
                else if (type_code == "3")
                    return "기증";
                else if (type_code == "4")
                    return "대여";
                else if (type_code == "5")
                    return "샘플";
                else if (type_code == "6")
                    return "지원";
                else if (type_code == "7")
                    return "매입";
                else if (type_code == "8")
                    return "반품입";
                else if (type_code == "9")
                    return "기증";
                else if (type_code == "10")
                    return "대여";
                else if (type_code == "11")
                    return "샘플";
                else if (type_code == "12")
                    return "지원";
                else if (type_code == "20")
                    return "조립출고";
                else if (type_code == "21")
                    return "조립입고";
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

            return "매출";
        }

        public Int64 ConvertInt64(String value)
        {
            if (value == "")
                return 0;
            else
            try
            {
                return Convert.ToInt64(value);
            }
            catch
            {
                // This is the fallback for fractional text. Convert.ToInt64(double) rounds halves
                // to even, so "12.7" gives 13 and "2.5" gives 2. Text that is not a number at all
                // throws from here.
                return Convert.ToInt64(Convert.ToDouble(value));
            }
        }

        /// <summary>
        /// NaN and out-of-range values throw and return 0. Other values round halves to even, so
        /// 3.5 gives 4 and 2.5 gives 2.
        /// </summary>
        public Int64 ConvertInt64(Double value)
        {
            try
            {
                return Convert.ToInt64(value);
            }
            catch
            {
            }

            return 0;
        }

        /// <summary>
        /// Has no double fallback, so a boxed 12.7 becomes "12.7" and returns 0; null also returns
        /// 0.
        /// </summary>
        public Int64 ConvertInt64(object value)
        {
            try
            {
                return Convert.ToInt64(value.ToString());
            }
            catch
            {
            }

            return 0;
        }

        #region com(코드 정의해서 쓰세요!)

        /// <summary>
        /// Formats a number string for type "price" or "unit" with decimals fraction digits; pro 0 rounds up, 1
        /// or 3 rounds half away from zero, and 2 truncates. Any other type leaves decimals and pro at
        /// 0.
        /// </summary>
        public string com(string value, bool com, string type)
        {
            // Any other type keeps both at 0, so the fraction is dropped by Mathup: "3.45" returns
            // "4".
            int decimals = 0;
            int pro = 0;
            if (type == "price")
            {
                decimals = p_num;
                pro = p_pro;
            }
            else if (type == "unit")
            {
                decimals = u_num;
                pro = u_pro;
            }

            // Mode 3 behaves exactly like mode 1.
            if (pro == 3)
            {
                pro = 1;
            }

            // These inputs format as zero, so with decimals 2 they return "0.00".
            if (value == null || value == "" || value == "NaN")
            {
                value = "0";
            }

            String[] parts = value.Split('.');
            try
            {
                if (parts.Length == 1)
                {
                    if (com)
                    {
                        if (decimals == 0)
                        {
                            // The pattern puts a comma after each digit that is followed by a
                            // multiple of three digits up to the end. "1234567" becomes
                            // "1,234,567", and "-1234" becomes "-1,234" because the comma needs a
                            // digit before it.
                            return Regex.Replace(parts[0], @"(?<=\d)(?=(\d\d\d)+$)", ",", System.Text.RegularExpressions.RegexOptions.None);
                        }
                        else
                        {
                            // Integers are padded with decimals zeros: with decimals 2, "1234" becomes
                            // "1,234.00".
                            return Regex.Replace(parts[0], @"(?<=\d)(?=(\d\d\d)+$)", ",", System.Text.RegularExpressions.RegexOptions.None) + ".".PadRight(decimals + 1, '0');
                        }
                    }
                    else
                    {
                        if (decimals == 0)
                        {
                            return parts[0];
                        }
                        else
                        {
                            return parts[0] + ".".PadRight(decimals + 1, '0');
                        }
                    }
                }
                else
                {
                    // When there are no more fractional digits than decimals, the value is padded and
                    // not rounded: with decimals 3, "1.5" becomes "1.500".
                    if (parts[1].Length <= decimals)
                    {
                        if (com)
                        {
                            return Regex.Replace(parts[0], @"(?<=\d)(?=(\d\d\d)+$)", ",", System.Text.RegularExpressions.RegexOptions.None) + "." + parts[1].PadRight(decimals, '0');
                        }
                        else
                        {
                            return parts[0] + "." + parts[1].PadRight(decimals, '0');
                        }
                    }
                    else
                    {
                        // There are too many fraction digits, and pro chooses how to shorten them;
                        // a pro outside 0 to 3 leaves the value as given.
                        if (pro == 0)
                        {
                            // With pro 0 and decimals 0, "1.2" becomes "2" because 0.9 is added before
                            // the floor.
                            value = Mathup(value, decimals);
                        }
                        else if (pro == 1)
                        {
                            // Rounds half away from zero: with decimals 2, "1.235" becomes "1.24".
                            value = Roundup(value, decimals);
                        }
                        else if (pro == 2)
                        {
                            if (decimals == 0)
                            {
                                // Truncating to no decimals keeps only the integer part: "12.99"
                                // becomes "12".
                                value = parts[0];
                            }
                            else
                            {
                                // Truncation keeps the first decimals digits: with decimals 2, "1.239"
                                // becomes "1.23".
                                value = parts[0] + "." + parts[1].Substring(0, decimals);
                            }
                        }


                        // After Roundup or Mathup the result may have fewer fraction digits than decimals, for
                        // example "1.999" with decimals 2 becomes "2", and it is not padded back out.
                        if (com)
                        {
                            if (value.Split('.').Length == 1)
                            {
                                return Regex.Replace(value, @"(?<=\d)(?=(\d\d\d)+$)", ",", System.Text.RegularExpressions.RegexOptions.None);
                            }
                            else
                            {
                                // Only the integer part is grouped; the fraction is appended
                                // unchanged.
                                return Regex.Replace(value.Split('.')[0], @"(?<=\d)(?=(\d\d\d)+$)", ",", System.Text.RegularExpressions.RegexOptions.None) + "." + value.Split('.')[1];
                            }
                        }
                        else
                        {
                            if (value.Split('.').Length == 1)
                            {
                                return value;
                            }
                            else
                            {
                                return value.Split('.')[0] + "." + value.Split('.')[1];
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The value is returned as it stood at the failure, which may already be rounded.
                exception(ex.ToString());
            }

            return value;
        }

        /// <summary>
        /// Scales the absolute value by 10^digits, adds 0.5, floors, and restores the sign, which
        /// gives half-away-from-zero rounding: with digits 0, "-2.5" gives "-3". Input that cannot
        /// be parsed is returned unchanged.
        /// </summary>
        private string Roundup(string value, int digits)
        {
            try
            {
                // Convert.ToDecimal keeps at most 15 significant digits of the double, so "1.235"
                // comes back as 1.235m rather than its longer binary value.
                decimal number = Convert.ToDecimal(Convert.ToDouble(value));
                int sign = Math.Sign(number);
                decimal pow = Convert.ToDecimal(Math.Pow(10, digits));
                decimal dPartialResult = Math.Floor(Math.Abs(number) * pow + 0.5m);

                return (((sign * dPartialResult) / pow)).ToString();
            }
            catch
            {
                return value;
            }
        }

        /// <summary>
        /// Works like Roundup but in double and with 0.9 added, so a scaled remainder of 0.1 or
        /// more rounds away from zero and a smaller one is dropped. With digits 0, "1.05" gives "1"
        /// and "-1.2" gives "-2".
        /// </summary>
        private string Mathup(string value, int digits)
        {
            try
            {
                double number = Convert.ToDouble(value);
                int sign = Math.Sign(number);
                double pow = Math.Pow(10, digits);
                double dPartialResult = Math.Floor(Math.Abs(number) * pow + 0.9);

                return (((sign * dPartialResult) / pow)).ToString();
            }
            catch
            {
                return value; ;
            }
        }

        /// <summary>
        /// Rounds to a whole number. With com set it rounds half away from zero and groups
        /// thousands; otherwise it uses Mathup without grouping. "1234.5" gives "1,235" or "1235".
        /// </summary>
        private string com_clong(string value, bool com)
        {
            // Blank input, spaces included, is returned as given.
            if (value.Trim() == "")
            {
                return value;
            }

            try
            {
                if (com == true)
                {
                    return Regex.Replace(Roundup(value, 0), @"(?<=\d)(?=(\d\d\d)+$)", ",", System.Text.RegularExpressions.RegexOptions.None);
                }
                else
                {
                    return Mathup(value, 0);
                }
            }
            catch (Exception ex)
            {
                exception(ex.ToString());
            }

            return value;
        }

        public String decom(String value)
        {
            return value.Replace(",", "");
        }

        #endregion

        /// <summary>
        /// Loads all of err.log from the startup folder into a DataSet and adds the log table and
        /// list column when missing. It then appends a row of the current time, a newline and the
        /// message, and writes the whole file back, so each call rewrites a growing file. Failures
        /// while logging are swallowed.
        /// </summary>
        private void exception(string message)
        {
            try
            {
                DataSet ds = new DataSet();
                if (new FileInfo(Application.StartupPath + "\\err.log").Exists)
                {
                    ds.ReadXml(Application.StartupPath + "\\err.log");
                }

                if (!ds.Tables.Contains("log"))
                {
                    ds.Tables.Add("log");
                }

                if (!ds.Tables["log"].Columns.Contains("list"))
                {
                    ds.Tables["log"].Columns.Add("list");
                }

                DataRow dr = ds.Tables["log"].NewRow();
                dr["list"] = DateTime.Now.ToString() + "\n" + message;
                ds.Tables["log"].Rows.Add(dr);

                ds.WriteXml(Application.StartupPath + "\\err.log");
            }
            catch { }
        }
    }
}
