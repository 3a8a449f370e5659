using System;
using System.Data;
using System.Data.OleDb;

namespace selvalin
{
    public partial class DBCONN
    {
        /// <summary>
        /// 새 전표의 머리(Appear)를 만든다. adate는 전표일자(yyyy-MM-dd), atype은 전표 종류
        /// (1 매입, 2 매출, 3 수금, 4 지급, 5 입출금, 7 조립상품). 새 keyindex를 this.keyindex에 둔다:
        /// 뒤이은 전표 본문과 결제의 저장이 이것을 쓴다.
        /// </summary>
        public void Db_appear_input(string adate, int atype)
        {
            try
            {
                Oledbcomm.Parameters.Clear();
                Oledbcomm.Parameters.Add("@adate", adate);
                Oledbcomm.Parameters.Add("@atype", atype);
                Oledbcomm.CommandText = "insert into Appear(adate,atype) values(@adate,@atype)";
                Oledbcomm.ExecuteNonQuery();
                Oledbcomm.Parameters.Clear();
                Oledbcomm.CommandText = "select @@IDENTITY";
                keyindex = ConvertInt64(Oledbcomm.ExecuteScalar());
            }
            catch (Exception e)
            {
                exception(e.ToString());
            }
        }
    }
}
