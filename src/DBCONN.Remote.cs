using System;
using System.Data;
using System.Windows.Forms;

namespace selvalin
{
    /// <summary>
    /// DBCONN의 원격 서버 설정: 회사 서버(등록·시리얼, SMS·팩스, 전자세금계산서, 자료 전송, 우편번호)의
    /// 주소는 모두 probe.xml의 basic/server 하나에서 온다.
    /// </summary>
    public partial class DBCONN
    {
        /// <summary>
        /// 서버 주소(probe.xml의 basic/server). 값이 없거나 파일을 읽을 수 없으면 이 컴퓨터(127.0.0.1).
        /// 연결 문자열을 만들 때마다 읽으므로 설정을 바꾸면 다음 연결부터 따른다.
        /// </summary>
        public static string server
        {
            get
            {
                try
                {
                    DataSet ds = new DataSet("probe");
                    ds.ReadXml(Application.StartupPath + "\\probe.xml");
                    DataTable basic = ds.Tables["basic"];
                    if (basic.Columns.Contains("server") && basic.Rows[0]["server"].ToString().Trim() != "")
                    {
                        return basic.Rows[0]["server"].ToString().Trim();
                    }
                }
                catch
                {
                }
                return "127.0.0.1";
            }
        }

        /// <summary>회사 홈페이지 주소(발신번호 등록, 문자 사용내역, 포인트 충전 페이지): 서버 설정의 http 주소</summary>
        public string strHomepage
        {
            get { return "http://" + server; }
        }
    }
}
