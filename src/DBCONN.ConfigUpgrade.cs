/*
 * Upgrades the application's XML settings file to the current layout level before use. It reads
 * config.xml, or config.bck if that read fails, into one DataSet and takes the stored level from
 * the version cell of the con table. It then runs every numbered upgrade step above that level in
 * ascending order. Each step either matches rows by their item cell and changes align or viewer,
 * or inserts new rows, and then records its own number so the next step sees it. Step 1010 also
 * edits probe.xml, and config.xml is rewritten only when all pending steps succeed, while
 * exceptions reaching the outer handler are appended to err.log through exception.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO;

using System.Security.Cryptography;


namespace selvalin
{
    public partial class DBCONN
    {
        public long version;

        /// <summary>
        /// Returns false when neither config file can be read or when any upgrade step throws. It
        /// returns true after writing the upgraded file, and also when an exception reaches the
        /// outer handler and is logged there instead.
        /// </summary>
        public bool Check_config_version()
        {
            // Catches whatever the inner handlers let through, such as an exception thrown from
            // the seeding branch below or from the final write.
            try
            {
                // Migration level reached so far; this local, not the class field of the same
                // name, is the value each step tests and advances.
                long version = 0;

                // The whole settings file lives in this one DataSet. Every step edits it in memory
                // and nothing reaches disk until the single write at the end, so an early return
                // discards all steps applied during this call.
                using (DataSet chk_config = new DataSet("config"))
                {
                    try
                    {
                        // ReadXml infers the tables from the file, so each table and its item,
                        // align, viewer and other columns exist only if the file contains them;
                        // every step below depends on that.
                        chk_config.ReadXml(Application.StartupPath.ToString() + @"\config.xml");
                    }
                    catch
                    {
                        try
                        {
                            // Fallback source when config.xml is missing or unreadable. The final
                            // write targets config.xml, so a successful run from the backup
                            // replaces config.xml with the upgraded backup contents, while
                            // config.bck itself is not rewritten.
                            chk_config.ReadXml(Application.StartupPath.ToString() + @"\config.bck");
                        }
                        catch
                        {
                            // Neither file could be read, so there is nothing to upgrade and
                            // nothing is written.
                            return false;
                        }
                    }



                    try
                    {
                        // Falls into the catch when con is absent (the name indexer yields null),
                        // has no rows, or holds text that is not an integer. A cell holding 1007
                        // gives 1007, so only the steps for 1008 through 1015 run.
                        version = Convert.ToInt64(chk_config.Tables["con"].Rows[0]["version"].ToString());
                    }
                    catch
                    {
                        // Treats the file as predating versioning: it builds con with a single row
                        // at 1000 so that every step from 1001 on runs. Tables.Add throws when a
                        // con table already exists, so a con that is present but unreadable sends
                        // that exception to the outer handler, and the file is not rewritten.
                        chk_config.Tables.Add("con");
                        chk_config.Tables["con"].Columns.Add("version");
                        DataRow dr = chk_config.Tables["con"].NewRow();
                        // A column added by name alone is string-typed, so the level is held as
                        // text. Later integer assignments are stored as text too, and the
                        // Convert.ToInt64 parse above reads them back on the next run.
                        dr["version"] = 1000;
                        chk_config.Tables["con"].Rows.Add(dr);
                        version = 1000;
                    }

                    // Each block runs only when the stored level is below its number, and it ends
                    // by raising the level to that number. The blocks must therefore stay in
                    // ascending order, and a new step belongs after the last one with the next
                    // number. Starting from 1000, all fifteen steps run in turn and end at 1015.
                    if (version < 1001)
                    {
                        try
                        {
                            // Loops like this one fetch the table by name on every pass. A missing
                            // table gives null and then a NullReferenceException, and a missing
                            // item or align column gives an ArgumentException; both end in the
                            // return false below. Rows whose item matches none of the listed
                            // values are left alone.
                            for (int ip = 0; ip < chk_config.Tables["매입명세서"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["매입명세서"].Rows[ip]["item"].ToString() == "상품메모")
                                {
                                    chk_config.Tables["매입명세서"].Rows[ip]["align"] = "left";
                                }
                                else if (chk_config.Tables["매입명세서"].Rows[ip]["item"].ToString() == "전표메모")
                                {
                                    chk_config.Tables["매입명세서"].Rows[ip]["align"] = "left";
                                }
                            }

                            // The level goes into the con row as well as into the local, so the
                            // written file records that this step is done and skips it next time.
                            chk_config.Tables["con"].Rows[0]["version"] = 1001;
                            version = 1001;

                        }
                        catch
                        {
                            // Returning here skips the final write. The steps already applied in
                            // memory during this call are dropped, and the next run retries from
                            // the level still on disk.
                            return false;
                        }
                    }

                    // The step to 1002 touches six tables, and all six must exist: one missing
                    // table aborts this step and every step after it.
                    if (version < 1002)
                    {
                        try
                        {
                            for (int ip = 0; ip < chk_config.Tables["매입매출명세서"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["매입매출명세서"].Rows[ip]["item"].ToString() == "거래일자")
                                {
                                    chk_config.Tables["매입매출명세서"].Rows[ip]["align"] = "left";
                                }
                                else if (chk_config.Tables["매입매출명세서"].Rows[ip]["item"].ToString() == "거래처명")
                                {
                                    chk_config.Tables["매입매출명세서"].Rows[ip]["align"] = "left";
                                }
                            }

                            for (int ip = 0; ip < chk_config.Tables["매입매출장_거래처별"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["매입매출장_거래처별"].Rows[ip]["item"].ToString() == "거래처코드")
                                {
                                    chk_config.Tables["매입매출장_거래처별"].Rows[ip]["align"] = "left";
                                }
                                else if (chk_config.Tables["매입매출장_거래처별"].Rows[ip]["item"].ToString() == "날짜")
                                {
                                    chk_config.Tables["매입매출장_거래처별"].Rows[ip]["align"] = "left";
                                }
                            }

                            for (int ip = 0; ip < chk_config.Tables["매입매출장_일별"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["매입매출장_일별"].Rows[ip]["item"].ToString() == "날짜")
                                {
                                    chk_config.Tables["매입매출장_일별"].Rows[ip]["align"] = "left";
                                }
                                else if (chk_config.Tables["매입매출장_일별"].Rows[ip]["item"].ToString() == "거래처코드")
                                {
                                    chk_config.Tables["매입매출장_일별"].Rows[ip]["align"] = "left";
                                }
                            }

                            for (int ip = 0; ip < chk_config.Tables["매입매출원장"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["매입매출원장"].Rows[ip]["item"].ToString() == "거래처코드")
                                {
                                    chk_config.Tables["매입매출원장"].Rows[ip]["align"] = "left";
                                }
                            }

                            // Sets 메모 in 매입처원장 to left. Step 1009 later sets the same row to
                            // right, so a file starting below 1009 ends with right.
                            for (int ip = 0; ip < chk_config.Tables["매입처원장"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["매입처원장"].Rows[ip]["item"].ToString() == "메모")
                                {
                                    chk_config.Tables["매입처원장"].Rows[ip]["align"] = "left";
                                }
                            }

                            for (int ip = 0; ip < chk_config.Tables["매출카드명세서"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["매출카드명세서"].Rows[ip]["item"].ToString() == "담당사원")
                                {
                                    chk_config.Tables["매출카드명세서"].Rows[ip]["align"] = "left";
                                }
                            }

                            chk_config.Tables["con"].Rows[0]["version"] = 1002;
                            version = 1002;

                        }
                        catch
                        {
                            return false;
                        }
                    }

                    // The step to 1003 sets a viewer on 재고현황 and right-aligns selected items in
                    // four other tables.
                    if (version < 1003)
                    {
                        try
                        {
                            for (int ip = 0; ip < chk_config.Tables["재고현황"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["재고현황"].Rows[ip]["item"].ToString() == "재고수량")
                                {
                                    chk_config.Tables["재고현황"].Rows[ip]["viewer"] = "units";
                                }
                            }

                            for (int ip = 0; ip < chk_config.Tables["매출처원장_A"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["매출처원장_A"].Rows[ip]["item"].ToString() == "메모")
                                {
                                    chk_config.Tables["매출처원장_A"].Rows[ip]["align"] = "right";
                                }
                            }

                            for (int ip = 0; ip < chk_config.Tables["매출처원장_B"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["매출처원장_B"].Rows[ip]["item"].ToString() == "메모")
                                {
                                    chk_config.Tables["매출처원장_B"].Rows[ip]["align"] = "right";
                                }
                            }

                            // Each row has one item value, so at most one branch of this chain
                            // fires per row.
                            for (int ip = 0; ip < chk_config.Tables["지급명세서"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["지급명세서"].Rows[ip]["item"].ToString() == "결재방법")
                                {
                                    chk_config.Tables["지급명세서"].Rows[ip]["align"] = "right";
                                }
                                else if (chk_config.Tables["지급명세서"].Rows[ip]["item"].ToString() == "비고")
                                {
                                    chk_config.Tables["지급명세서"].Rows[ip]["align"] = "right";
                                }
                                else if (chk_config.Tables["지급명세서"].Rows[ip]["item"].ToString() == "메모사항")
                                {
                                    chk_config.Tables["지급명세서"].Rows[ip]["align"] = "right";
                                }
                            }

                            chk_config.Tables["con"].Rows[0]["version"] = 1003;
                            version = 1003;

                        }
                        catch
                        {
                            return false;
                        }
                    }

                    // Re-applies the units viewer to the 재고수량 row of 재고현황. On a file already past
                    // step 1003 that row already holds units, so only the level changes.
                    if (version < 1004)
                    {
                        try
                        {
                            for (int ip = 0; ip < chk_config.Tables["재고현황"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["재고현황"].Rows[ip]["item"].ToString() == "재고수량")
                                {
                                    chk_config.Tables["재고현황"].Rows[ip]["viewer"] = "units";
                                }
                            }
                            chk_config.Tables["con"].Rows[0]["version"] = 1004;
                            version = 1004;

                        }
                        catch
                        {
                            return false;
                        }
                    }

                    // Sets the viewer of six 업체별매출집계표 items: 수량 to unit, 공급가액, 세액 and 매출합계 to
                    // price, and 매출원가 and 매출이익 to priceb.
                    if (version < 1005)
                    {
                        try
                        {
                            for (int ip = 0; ip < chk_config.Tables["업체별매출집계표"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["업체별매출집계표"].Rows[ip]["item"].ToString() == "수량")
                                {
                                    chk_config.Tables["업체별매출집계표"].Rows[ip]["viewer"] = "unit";
                                }
                                else if (chk_config.Tables["업체별매출집계표"].Rows[ip]["item"].ToString() == "공급가액")
                                {
                                    chk_config.Tables["업체별매출집계표"].Rows[ip]["viewer"] = "price";
                                }
                                else if (chk_config.Tables["업체별매출집계표"].Rows[ip]["item"].ToString() == "세액")
                                {
                                    chk_config.Tables["업체별매출집계표"].Rows[ip]["viewer"] = "price";
                                }
                                else if (chk_config.Tables["업체별매출집계표"].Rows[ip]["item"].ToString() == "매출합계")
                                {
                                    chk_config.Tables["업체별매출집계표"].Rows[ip]["viewer"] = "price";
                                }
                                else if (chk_config.Tables["업체별매출집계표"].Rows[ip]["item"].ToString() == "매출원가")
                                {
                                    chk_config.Tables["업체별매출집계표"].Rows[ip]["viewer"] = "priceb";
                                }
                                else if (chk_config.Tables["업체별매출집계표"].Rows[ip]["item"].ToString() == "매출이익")
                                {
                                    chk_config.Tables["업체별매출집계표"].Rows[ip]["viewer"] = "priceb";
                                }
                            }
                            chk_config.Tables["con"].Rows[0]["version"] = 1005;
                            version = 1005;

                        }
                        catch
                        {
                            return false;
                        }
                    }

                    // Assigns the same units viewer to 재고현황 once more; a row already holding units
                    // is left as it was, and the level rises to 1006.
                    if (version < 1006)
                    {
                        try
                        {
                            for (int ip = 0; ip < chk_config.Tables["재고현황"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["재고현황"].Rows[ip]["item"].ToString() == "재고수량")
                                {
                                    chk_config.Tables["재고현황"].Rows[ip]["viewer"] = "units";
                                }
                            }
                            chk_config.Tables["con"].Rows[0]["version"] = 1006;
                            version = 1006;

                        }
                        catch
                        {
                            return false;
                        }
                    }

                    // Right-aligns 구분 in 거래처별미수미지급현황. Tables are looked up by exact name, so a
                    // table stored under a different name fails the step.
                    if (version < 1007)
                    {
                        try
                        {
                            for (int ip = 0; ip < chk_config.Tables["거래처별미수미지급현황"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["거래처별미수미지급현황"].Rows[ip]["item"].ToString() == "구분")
                                {
                                    chk_config.Tables["거래처별미수미지급현황"].Rows[ip]["align"] = "right";
                                }
                            }
                            chk_config.Tables["con"].Rows[0]["version"] = 1007;
                            version = 1007;

                        }
                        catch
                        {
                            return false;
                        }
                    }

                    // Right-aligns 적요 in 비용수익명세서, with the same exact-name requirement as every
                    // other step.
                    if (version < 1008)
                    {
                        try
                        {
                            for (int ip = 0; ip < chk_config.Tables["비용수익명세서"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["비용수익명세서"].Rows[ip]["item"].ToString() == "적요")
                                {
                                    chk_config.Tables["비용수익명세서"].Rows[ip]["align"] = "right";
                                }
                            }
                            chk_config.Tables["con"].Rows[0]["version"] = 1008;
                            version = 1008;

                        }
                        catch
                        {
                            return false;
                        }
                    }

                    // The step to 1009 right-aligns items in six tables, including 메모 in 매입세금계산서,
                    // which step 1014 later sets back to left.
                    if (version < 1009)
                    {
                        try
                        {
                            for (int ip = 0; ip < chk_config.Tables["매출명세서"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["매출명세서"].Rows[ip]["item"].ToString() == "상품메모")
                                {
                                    chk_config.Tables["매출명세서"].Rows[ip]["align"] = "right";
                                }
                                // This is a plain if rather than else-if; because a row has only
                                // one item value, both forms give the same result.
                                if (chk_config.Tables["매출명세서"].Rows[ip]["item"].ToString() == "전표메모")
                                {
                                    chk_config.Tables["매출명세서"].Rows[ip]["align"] = "right";
                                }
                            }
                            for (int ip = 0; ip < chk_config.Tables["매입세금계산서"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["매입세금계산서"].Rows[ip]["item"].ToString() == "메모")
                                {
                                    chk_config.Tables["매입세금계산서"].Rows[ip]["align"] = "right";
                                }
                            }
                            for (int ip = 0; ip < chk_config.Tables["종합전표현황"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["종합전표현황"].Rows[ip]["item"].ToString() == "메모사항")
                                {
                                    chk_config.Tables["종합전표현황"].Rows[ip]["align"] = "right";
                                }
                            }
                            for (int ip = 0; ip < chk_config.Tables["수금명세서"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["수금명세서"].Rows[ip]["item"].ToString() == "결제방법")
                                {
                                    chk_config.Tables["수금명세서"].Rows[ip]["align"] = "right";
                                }
                                else if (chk_config.Tables["수금명세서"].Rows[ip]["item"].ToString() == "비고")
                                {
                                    chk_config.Tables["수금명세서"].Rows[ip]["align"] = "right";
                                }
                                else if (chk_config.Tables["수금명세서"].Rows[ip]["item"].ToString() == "메모사항")
                                {
                                    chk_config.Tables["수금명세서"].Rows[ip]["align"] = "right";
                                }
                            }
                            for (int ip = 0; ip < chk_config.Tables["미수미지급집계표"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["미수미지급집계표"].Rows[ip]["item"].ToString() == "구분")
                                {
                                    chk_config.Tables["미수미지급집계표"].Rows[ip]["align"] = "right";
                                }
                            }

                            // Replaces the left alignment that step 1002 gave this row with right.
                            for (int ip = 0; ip < chk_config.Tables["매입처원장"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["매입처원장"].Rows[ip]["item"].ToString() == "메모")
                                {
                                    chk_config.Tables["매입처원장"].Rows[ip]["align"] = "right";
                                }
                            }
                            chk_config.Tables["con"].Rows[0]["version"] = 1009;
                            version = 1009;

                        }
                        catch
                        {
                            return false;
                        }
                    }

                    // The step to 1010 edits a separate file, probe.xml, rather than the config
                    // DataSet.
                    if (version < 1010)
                    {
                        try
                        {
                            using (DataSet probe_config = new DataSet("probe"))
                            {
                                try
                                {
                                    // Reads probe.xml and overwrites cells in the first row of its
                                    // print and tran tables with fixed values, all written as text
                                    // exactly as given.
                                    probe_config.ReadXml(Application.StartupPath.ToString() + @"\probe.xml");
                                    probe_config.Tables["print"].Rows[0]["margin_top"] = "5";
                                    probe_config.Tables["print"].Rows[0]["margin_left"] = "5";
                                    probe_config.Tables["print"].Rows[0]["tax_margin_top"] = "6";
                                    probe_config.Tables["print"].Rows[0]["tax_margin_left"] = "5";

                                    probe_config.Tables["tran"].Rows[0]["p_code"] = "0.2";
                                    probe_config.Tables["tran"].Rows[0]["p_name"] = "2.4";
                                    probe_config.Tables["tran"].Rows[0]["p_stan"] = "6";
                                    probe_config.Tables["tran"].Rows[0]["p_dstan"] = "7";
                                    probe_config.Tables["tran"].Rows[0]["p_unit"] = "9";
                                    probe_config.Tables["tran"].Rows[0]["p_count"] = "11";
                                    probe_config.Tables["tran"].Rows[0]["p_price"] = "13";
                                    probe_config.Tables["tran"].Rows[0]["p_gong"] = "15";
                                    probe_config.Tables["tran"].Rows[0]["p_tax"] = "18";
                                    probe_config.Tables["tran"].Rows[0]["p_memo"] = "19.5";

                                    // probe.xml is saved at once and separately from config.xml,
                                    // so it stays changed even if a later step makes the method
                                    // return false before config.xml is written.
                                    probe_config.WriteXml(Application.StartupPath.ToString() + @"\probe.xml");
                                }
                                catch
                                {
                                }
                            }

                            // The empty catch above swallows any probe.xml failure, such as a
                            // missing file, table or row. The level still rises to 1010, so the
                            // probe edit is not attempted again on later runs.
                            chk_config.Tables["con"].Rows[0]["version"] = 1010;
                            version = 1010;

                        }
                        catch
                        {
                            return false;
                        }
                    }

                    // The step to 1011 changes the viewers of quantity and amount items in
                    // thirteen tables to unit, price or priceb. Every one of those tables must
                    // exist for the step to succeed.
                    if (version < 1011)
                    {
                        try
                        {
                            for (int ip = 0; ip < chk_config.Tables["담당별업체매출수금현황"].Rows.Count; ip++)
                            {
                                // Any of the five listed item values gets priceb, and all other
                                // rows keep their viewer.
                                if (chk_config.Tables["담당별업체매출수금현황"].Rows[ip]["item"].ToString() == "전일미수액" 
                                    || chk_config.Tables["담당별업체매출수금현황"].Rows[ip]["item"].ToString() == "기간내매출"
                                    || chk_config.Tables["담당별업체매출수금현황"].Rows[ip]["item"].ToString() == "기간내수금"
                                    || chk_config.Tables["담당별업체매출수금현황"].Rows[ip]["item"].ToString() == "미수액"
                                    || chk_config.Tables["담당별업체매출수금현황"].Rows[ip]["item"].ToString() == "상계미수액")
                                {
                                    chk_config.Tables["담당별업체매출수금현황"].Rows[ip]["viewer"] = "priceb";
                                }
                            }
                            for (int ip = 0; ip < chk_config.Tables["미수미지급집계"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["미수미지급집계"].Rows[ip]["item"].ToString() == "미수액" 
                                    || chk_config.Tables["미수미지급집계"].Rows[ip]["item"].ToString() == "미지급액"
                                    || chk_config.Tables["미수미지급집계"].Rows[ip]["item"].ToString() == "상계액")
                                {
                                    chk_config.Tables["미수미지급집계"].Rows[ip]["viewer"] = "priceb";
                                }
                            }
                            // In this table 공급가액, 세액 and 매출합계 get priceb while 매출원가 and 매출이익 get
                            // price. That is the opposite pairing from the one step 1005 gave the
                            // same items in 업체별매출집계표.
                            for (int ip = 0; ip < chk_config.Tables["상품별매출집계표"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["상품별매출집계표"].Rows[ip]["item"].ToString() == "수량")
                                {
                                    chk_config.Tables["상품별매출집계표"].Rows[ip]["viewer"] = "unit";
                                }
                                else if (chk_config.Tables["상품별매출집계표"].Rows[ip]["item"].ToString() == "공급가액")
                                {
                                    chk_config.Tables["상품별매출집계표"].Rows[ip]["viewer"] = "priceb";
                                }
                                else if (chk_config.Tables["상품별매출집계표"].Rows[ip]["item"].ToString() == "세액")
                                {
                                    chk_config.Tables["상품별매출집계표"].Rows[ip]["viewer"] = "priceb";
                                }
                                else if (chk_config.Tables["상품별매출집계표"].Rows[ip]["item"].ToString() == "매출합계")
                                {
                                    chk_config.Tables["상품별매출집계표"].Rows[ip]["viewer"] = "priceb";
                                }
                                else if (chk_config.Tables["상품별매출집계표"].Rows[ip]["item"].ToString() == "매출원가")
                                {
                                    chk_config.Tables["상품별매출집계표"].Rows[ip]["viewer"] = "price";
                                }
                                else if (chk_config.Tables["상품별매출집계표"].Rows[ip]["item"].ToString() == "매출이익")
                                {
                                    chk_config.Tables["상품별매출집계표"].Rows[ip]["viewer"] = "price";
                                }
                            }
                            // The _상세 table gets the same mapping except that it has no branch for
                            // 매출이익, so that row's viewer is left as it was.
                            for (int ip = 0; ip < chk_config.Tables["상품별매출집계표_상세"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["상품별매출집계표_상세"].Rows[ip]["item"].ToString() == "수량")
                                {
                                    chk_config.Tables["상품별매출집계표_상세"].Rows[ip]["viewer"] = "unit";
                                }
                                else if (chk_config.Tables["상품별매출집계표_상세"].Rows[ip]["item"].ToString() == "공급가액")
                                {
                                    chk_config.Tables["상품별매출집계표_상세"].Rows[ip]["viewer"] = "priceb";
                                }
                                else if (chk_config.Tables["상품별매출집계표_상세"].Rows[ip]["item"].ToString() == "세액")
                                {
                                    chk_config.Tables["상품별매출집계표_상세"].Rows[ip]["viewer"] = "priceb";
                                }
                                else if (chk_config.Tables["상품별매출집계표_상세"].Rows[ip]["item"].ToString() == "매출합계")
                                {
                                    chk_config.Tables["상품별매출집계표_상세"].Rows[ip]["viewer"] = "priceb";
                                }
                                else if (chk_config.Tables["상품별매출집계표_상세"].Rows[ip]["item"].ToString() == "매출원가")
                                {
                                    chk_config.Tables["상품별매출집계표_상세"].Rows[ip]["viewer"] = "price";
                                } 
                            }
                            for (int ip = 0; ip < chk_config.Tables["업체별매출집계표_상세"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["업체별매출집계표_상세"].Rows[ip]["item"].ToString() == "수량")
                                {
                                    chk_config.Tables["업체별매출집계표_상세"].Rows[ip]["viewer"] = "unit";
                                }
                                else if (chk_config.Tables["업체별매출집계표_상세"].Rows[ip]["item"].ToString() == "공급가액")
                                {
                                    chk_config.Tables["업체별매출집계표_상세"].Rows[ip]["viewer"] = "priceb";
                                }
                                else if (chk_config.Tables["업체별매출집계표_상세"].Rows[ip]["item"].ToString() == "세액")
                                {
                                    chk_config.Tables["업체별매출집계표_상세"].Rows[ip]["viewer"] = "priceb";
                                }
                                else if (chk_config.Tables["업체별매출집계표_상세"].Rows[ip]["item"].ToString() == "매출합계")
                                {
                                    chk_config.Tables["업체별매출집계표_상세"].Rows[ip]["viewer"] = "priceb";
                                }
                                else if (chk_config.Tables["업체별매출집계표_상세"].Rows[ip]["item"].ToString() == "매출원가")
                                {
                                    chk_config.Tables["업체별매출집계표_상세"].Rows[ip]["viewer"] = "price";
                                }
                                else if (chk_config.Tables["업체별매출집계표_상세"].Rows[ip]["item"].ToString() == "매출이익")
                                {
                                    chk_config.Tables["업체별매출집계표_상세"].Rows[ip]["viewer"] = "price";
                                }
                            }
                            for(int ip = 0; ip < chk_config.Tables["업체별상품단가표"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["업체별상품단가표"].Rows[ip]["item"].ToString() == "단가")
                                {
                                    chk_config.Tables["업체별상품단가표"].Rows[ip]["viewer"] = "price";
                                }
                            }
                            for (int ip = 0; ip < chk_config.Tables["상품별업체단가표"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["상품별업체단가표"].Rows[ip]["item"].ToString() == "단가")
                                {
                                    chk_config.Tables["상품별업체단가표"].Rows[ip]["viewer"] = "price";
                                }
                            }
                            // Six item values in 거래처원장 share the priceb viewer.
                            for (int ip = 0; ip < chk_config.Tables["거래처원장"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["거래처원장"].Rows[ip]["item"].ToString() == "매출"
                                    || chk_config.Tables["거래처원장"].Rows[ip]["item"].ToString() == "수금"
                                    || chk_config.Tables["거래처원장"].Rows[ip]["item"].ToString() == "지급"
                                    || chk_config.Tables["거래처원장"].Rows[ip]["item"].ToString() == "미수금"
                                    || chk_config.Tables["거래처원장"].Rows[ip]["item"].ToString() == "미지급금"
                                    || chk_config.Tables["거래처원장"].Rows[ip]["item"].ToString() == "잔액")
                                {
                                    chk_config.Tables["거래처원장"].Rows[ip]["viewer"] = "priceb";
                                }
                            }
                            for (int ip = 0; ip < chk_config.Tables["거래처원장_상세"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["거래처원장_상세"].Rows[ip]["item"].ToString() == "매출액"
                                    || chk_config.Tables["거래처원장_상세"].Rows[ip]["item"].ToString() == "수금액"
                                    || chk_config.Tables["거래처원장_상세"].Rows[ip]["item"].ToString() == "매입액"
                                    || chk_config.Tables["거래처원장_상세"].Rows[ip]["item"].ToString() == "지급액"
                                    || chk_config.Tables["거래처원장_상세"].Rows[ip]["item"].ToString() == "미수금"
                                    || chk_config.Tables["거래처원장_상세"].Rows[ip]["item"].ToString() == "미지급금"
                                    || chk_config.Tables["거래처원장_상세"].Rows[ip]["item"].ToString() == "상계액")
                                {
                                    chk_config.Tables["거래처원장_상세"].Rows[ip]["viewer"] = "priceb";
                                }
                            }

                            // The purchase summary tables here and in the next three loops set 수량
                            // to unit and their amount items to priceb.
                            for (int ip = 0; ip < chk_config.Tables["상품별매입집계표_상세"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["상품별매입집계표_상세"].Rows[ip]["item"].ToString() == "수량")
                                {
                                    chk_config.Tables["상품별매입집계표_상세"].Rows[ip]["viewer"] = "unit";
                                }
                                else if (chk_config.Tables["상품별매입집계표_상세"].Rows[ip]["item"].ToString() == "공급가액")
                                {
                                    chk_config.Tables["상품별매입집계표_상세"].Rows[ip]["viewer"] = "priceb";
                                }
                                else if (chk_config.Tables["상품별매입집계표_상세"].Rows[ip]["item"].ToString() == "세액")
                                {
                                    chk_config.Tables["상품별매입집계표_상세"].Rows[ip]["viewer"] = "priceb";
                                }
                            }
                            for (int ip = 0; ip < chk_config.Tables["상품별매입집계표"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["상품별매입집계표"].Rows[ip]["item"].ToString() == "수량")
                                {
                                    chk_config.Tables["상품별매입집계표"].Rows[ip]["viewer"] = "unit";
                                }
                                else if (chk_config.Tables["상품별매입집계표"].Rows[ip]["item"].ToString() == "공급가액")
                                {
                                    chk_config.Tables["상품별매입집계표"].Rows[ip]["viewer"] = "priceb";
                                }
                                else if (chk_config.Tables["상품별매입집계표"].Rows[ip]["item"].ToString() == "세액")
                                {
                                    chk_config.Tables["상품별매입집계표"].Rows[ip]["viewer"] = "priceb";
                                }
                            }
                            for (int ip = 0; ip < chk_config.Tables["업체별매입집계표"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["업체별매입집계표"].Rows[ip]["item"].ToString() == "수량")
                                {
                                    chk_config.Tables["업체별매입집계표"].Rows[ip]["viewer"] = "unit";
                                }
                                else if (chk_config.Tables["업체별매입집계표"].Rows[ip]["item"].ToString() == "공급가액")
                                {
                                    chk_config.Tables["업체별매입집계표"].Rows[ip]["viewer"] = "priceb";
                                }
                                else if (chk_config.Tables["업체별매입집계표"].Rows[ip]["item"].ToString() == "세액")
                                {
                                    chk_config.Tables["업체별매입집계표"].Rows[ip]["viewer"] = "priceb";
                                }
                            }
                            for (int ip = 0; ip < chk_config.Tables["업체별매입집계표_상세"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["업체별매입집계표_상세"].Rows[ip]["item"].ToString() == "수량")
                                {
                                    chk_config.Tables["업체별매입집계표_상세"].Rows[ip]["viewer"] = "unit";
                                }
                                else if (chk_config.Tables["업체별매입집계표_상세"].Rows[ip]["item"].ToString() == "공급가액")
                                {
                                    chk_config.Tables["업체별매입집계표_상세"].Rows[ip]["viewer"] = "priceb";
                                }
                                else if (chk_config.Tables["업체별매입집계표_상세"].Rows[ip]["item"].ToString() == "세액")
                                {
                                    chk_config.Tables["업체별매입집계표_상세"].Rows[ip]["viewer"] = "priceb";
                                }
                                else if (chk_config.Tables["업체별매입집계표_상세"].Rows[ip]["item"].ToString() == "매입합계")
                                {
                                    chk_config.Tables["업체별매입집계표_상세"].Rows[ip]["viewer"] = "priceb";
                                }
                            }
                            chk_config.Tables["con"].Rows[0]["version"] = 1011;
                            version = 1011;

                        }
                        catch
                        {
                            return false;
                        }
                    }

                    // The step to 1012 adds a row rather than editing one. NewRow takes the
                    // table's columns, so item, width, align, visible and viewer must all exist,
                    // or the assignments throw and the step fails.
                    if (version < 1012)
                    {
                        try
                        {
                            DataRow drr = chk_config.Tables["매출세금계산서"].NewRow();
                            drr["item"] = "전자발행";
                            drr["width"] = "80";
                            drr["align"] = "left";
                            drr["visible"] = "1";
                            drr["viewer"] = "data";
                            // InsertAt places the row at position 1, right after the first
                            // existing row; a position past the end appends instead. Later steps
                            // count positions on the assumption that this row is there.
                            chk_config.Tables["매출세금계산서"].Rows.InsertAt(drr, 1);

                            chk_config.Tables["con"].Rows[0]["version"] = 1012;
                            version = 1012; drr = null;
                        }
                        catch
                        {
                            return false;
                        }
                    }

                    // The step to 1013 builds the same leading row order in 매출세금계산서 and 매입세금계산서
                    // through positional inserts, so the order of the inserts below matters.
                    if (version < 1013)
                    {
                        try
                        {
                            DataRow drr = chk_config.Tables["매출세금계산서"].NewRow();
                            drr["item"] = "분류";
                            drr["width"] = "80";
                            drr["align"] = "center";
                            drr["visible"] = "1";
                            drr["viewer"] = "data";
                            // With first row r0 and the 전자발행 row from step 1012 at position 1,
                            // inserting 분류 at 1 gives r0, 분류, 전자발행, followed by the remaining
                            // rows.
                            chk_config.Tables["매출세금계산서"].Rows.InsertAt(drr, 1);

                            DataRow drr2 = chk_config.Tables["매출세금계산서"].NewRow();
                            drr2["item"] = "거래처상태";
                            drr2["width"] = "80";
                            drr2["align"] = "center";
                            drr2["visible"] = "1";
                            drr2["viewer"] = "data";
                            // Position 3 is counted after the insert above, so 거래처상태 lands right
                            // after 전자발행: r0, 분류, 전자발행, 거래처상태, then the remaining rows.
                            chk_config.Tables["매출세금계산서"].Rows.InsertAt(drr2, 3);

                            DataRow drr3 = chk_config.Tables["매입세금계산서"].NewRow();
                            drr3["item"] = "전송상태";
                            drr3["width"] = "80";
                            drr3["align"] = "center";
                            drr3["visible"] = "1";
                            drr3["viewer"] = "data";
                            // 매입세금계산서 got no row in step 1012, so 전송상태 is inserted here first, at
                            // position 1.
                            chk_config.Tables["매입세금계산서"].Rows.InsertAt(drr3, 1);

                            DataRow drr4 = chk_config.Tables["매입세금계산서"].NewRow();
                            drr4["item"] = "분류";
                            drr4["width"] = "80";
                            drr4["align"] = "center";
                            drr4["visible"] = "1";
                            drr4["viewer"] = "data";
                            // Inserting 분류 at the same position pushes 전송상태 down to 2, giving r0,
                            // 분류, 전송상태. Reversing these two inserts would swap the two rows.
                            chk_config.Tables["매입세금계산서"].Rows.InsertAt(drr4, 1);

                            DataRow drr5 = chk_config.Tables["매입세금계산서"].NewRow();
                            drr5["item"] = "거래처상태";
                            drr5["width"] = "80";
                            drr5["align"] = "center";
                            drr5["visible"] = "1";
                            drr5["viewer"] = "data";
                            // Position 3 again lands after the second inserted row, giving r0, 분류,
                            // 전송상태, 거래처상태, which matches the order in 매출세금계산서.
                            chk_config.Tables["매입세금계산서"].Rows.InsertAt(drr5, 3);

                            // Renames the 전자발행 row from step 1012 to 전송상태, which makes the leading
                            // rows of both tables identical.
                            for (int ip = 0; ip < chk_config.Tables["매출세금계산서"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["매출세금계산서"].Rows[ip]["item"].ToString() == "전자발행")
                                {
                                    chk_config.Tables["매출세금계산서"].Rows[ip]["item"] = "전송상태";
                                }
                            }

                            // This loop sets 발행번호 in 매입세금계산서 to right, and the loop after next
                            // sets the same row to center, so center is the value that remains.
                            for (int ip = 0; ip < chk_config.Tables["매입세금계산서"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["매입세금계산서"].Rows[ip]["item"].ToString() == "발행번호")
                                {
                                    chk_config.Tables["매입세금계산서"].Rows[ip]["align"] = "right";
                                }
                            }
                            // Centers 발행번호 in 매출세금계산서, so both tables end with that item centered.
                            for (int ip = 0; ip < chk_config.Tables["매출세금계산서"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["매출세금계산서"].Rows[ip]["item"].ToString() == "발행번호")
                                {
                                    chk_config.Tables["매출세금계산서"].Rows[ip]["align"] = "center";
                                }
                            }
                            for (int ip = 0; ip < chk_config.Tables["매입세금계산서"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["매입세금계산서"].Rows[ip]["item"].ToString() == "발행번호")
                                {
                                    chk_config.Tables["매입세금계산서"].Rows[ip]["align"] = "center";
                                }
                            }

                            chk_config.Tables["con"].Rows[0]["version"] = 1013;
                            version = 1013;
                            drr = null;
                        }
                        catch
                        {
                            return false;
                        }
                    }

                    // The step to 1014 sets 메모 in 매입세금계산서 back to left, replacing the right
                    // alignment from step 1009.
                    if (version < 1014)
                    {
                        try
                        {
                            for (int ip = 0; ip < chk_config.Tables["매입세금계산서"].Rows.Count; ip++)
                            {
                                if (chk_config.Tables["매입세금계산서"].Rows[ip]["item"].ToString() == "메모")
                                {
                                    chk_config.Tables["매입세금계산서"].Rows[ip]["align"] = "left";
                                }
                            }

                            chk_config.Tables["con"].Rows[0]["version"] = 1014;
                            version = 1014;
                        }
                        catch
                        {
                            return false;
                        }
                    }

                    // The step to 1015 appends a 300-wide 오류메세지 row to both tables. Rows.Add puts
                    // it after every existing row, including the ones inserted in step 1013.
                    if (version < 1015)
                    {
                        try
                        {
                            DataRow drr = chk_config.Tables["매출세금계산서"].NewRow();
                            drr["item"] = "오류메세지";
                            drr["width"] = "300";
                            drr["align"] = "left";
                            drr["visible"] = "1";
                            drr["viewer"] = "data";
                            chk_config.Tables["매출세금계산서"].Rows.Add(drr);

                            DataRow drr2 = chk_config.Tables["매입세금계산서"].NewRow();
                            drr2["item"] = "오류메세지";
                            drr2["width"] = "300";
                            drr2["align"] = "left";
                            drr2["visible"] = "1";
                            drr2["viewer"] = "data";
                            chk_config.Tables["매입세금계산서"].Rows.Add(drr2);

                            chk_config.Tables["con"].Rows[0]["version"] = 1015;
                            version = 1015;
                        }
                        catch
                        {
                            return false;
                        }
                    }

                    // Reached only when every pending step succeeded. It rewrites config.xml even
                    // when no step ran, and it writes no schema, so the next ReadXml again infers
                    // every column as text.
                    chk_config.WriteXml(Application.StartupPath.ToString() + @"\config.xml");
                }

            }
            catch (Exception e)
            {
                // Logs the full exception text to err.log; control then falls through to return
                // true.
                exception(e.ToString());
            }
            
            // Reached after a successful write and after a logged exception alike; only the
            // explicit early returns above produce false.
            return true;
        }

       
        /// <summary>
        /// Appends one entry to err.log, which is itself an XML DataSet file: the existing file is
        /// read, a row is added to its log table, and the whole set is written back. Any failure,
        /// including an unreadable err.log, is swallowed; the entry is then lost and the caller
        /// gets no signal.
        /// </summary>
        public void exception(string ee)
        {
            try
            {
                DataSet chk_log = new DataSet();
                // A missing file starts an empty set; ReadXml is tried only when the file exists.
                if (new FileInfo(Application.StartupPath + @"\err.log").Exists)
                {
                    chk_log.ReadXml(Application.StartupPath + @"\err.log");
                }
                // The table and column are created on first use and kept when the existing file
                // already has them, so earlier entries survive the rewrite.
                if (!chk_log.Tables.Contains("log"))
                {
                    chk_log.Tables.Add("log");
                }
                if (!chk_log.Tables["log"].Columns.Contains("list"))
                {
                    chk_log.Tables["log"].Columns.Add("list");
                }
                DataRow dr = chk_log.Tables["log"].NewRow();
                // Each entry puts the local time in the current culture's default format, a
                // newline and then the message together in one list cell.
                dr["list"] = DateTime.Now.ToString() + "\n" + ee;
                chk_log.Tables["log"].Rows.Add(dr);
                // The whole file is rewritten on every call, so each call costs more as entries
                // accumulate.
                chk_log.WriteXml(Application.StartupPath + @"\err.log");
            }
            catch { }
        }
    }
}
