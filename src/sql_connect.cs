/*
 * The constructor does all the work. It opens a SQL Server connection and either inserts or
 * updates a tbl_mem_check row, using the registry key pair and the caller's array. re is read by
 * position: 0 company, 1 president, 2 company number, 3 phone, 4 email, 5 date. The array needs at
 * least six entries.
 */
using System;
using System.Data.SqlClient;


namespace selvalin
{
	/// <summary>
	/// Summary description for sql_connect.
	/// </summary>
	public class sql_connect
	{
		private SqlConnection conn;
		private SqlCommand com; 
		private SqlDataReader reader;
		public sql_connect(string[] re)
		{
			string[] mem_no=new string[8]{"","","","","","","",""};
			string kb="workstation id=WS01;packet size=4096;user id=YOUR_USER_ID;data source=\"" + DBCONN.server + "\";persist security info=True;Connect Timeout=3;initial catalog=itopseed;password=\"YOUR_PASSWORD\"";
			conn=new SqlConnection();
			com=new SqlCommand();
			conn.ConnectionString=kb;
			// Open has a three-second connect timeout and no try block, so a connection failure
			// propagates to the caller.
			conn.Open();
			com.Connection=conn;
			bool a=true;
			string q="";
			string[] mem=new SYSCHECK().regi_value();
			// The marker value in the count slot is treated as missing.
			if (mem[1]=="www.sollerex.co.kr")
				mem[1]="";
			// Without both registry values, the lookup matches by company number only. If re[2] is
			// empty, the constructor returns before any query runs.
			if (mem[0]==""||mem[1]=="")
			{
				if (re[2]=="")
					return;
				q=" where Com_number=@Com_number";
			}
			else
				q=" where ProdNo=@ProdNo and RegNo=@RegNo and Com_number=@Com_number";
			#region sql 쿼리
			com.CommandText="select count(*) from tbl_mem_check "+q;
			com.Parameters.Add("@ProdNo",mem[0]);
			com.Parameters.Add("@RegNo",mem[1]);
			com.Parameters.Add("@Com_number",re[2]);
			try
			{
				// Any existing match switches to an update. A failed count query leaves a as true,
				// so an insert follows.
				if (Convert.ToInt32(com.ExecuteScalar().ToString())>0)
				a=false;
			}
			catch{}
			com.Parameters.Clear();
			com.Parameters.Add("@ProdNo",mem[0]);
			com.Parameters.Add("@RegNo",mem[1]);
			com.Parameters.Add("@Company",re[0]);
			com.Parameters.Add("@President",re[1]);
			com.Parameters.Add("@Com_number",re[2]);
			com.Parameters.Add("@PhoneNo",re[3]);
			com.Parameters.Add("@Email",re[4]);
			com.Parameters.Add("@Reg_date",re[5]);
			mem_no[0]=mem[0];
			mem_no[1]=mem[1];
			if (a==true)
			{
				com.CommandText="insert into tbl_mem_check(ProdNo,RegNo,Company,President,Com_number,PhoneNo,Email,Reg_date) values(";
				// The stored date is today's date, taken from the first ten characters of the
				// universal sortable format, which is the year-month-day part. The @Reg_date
				// parameter is not used in this command.
				com.CommandText+="@ProdNo,@RegNo,@Company,@President,@Com_number,@PhoneNo,@Email,'"+System.DateTime.Now.ToString("u").Substring(0,10)+"')";
			}
			else
			{
				com.CommandText="update tbl_mem_check set ";
				com.CommandText+="ProdNo=@ProdNo,";
				com.CommandText+="RegNo=@RegNo,";
				com.CommandText+="Company=@Company,";
				com.CommandText+="President=@President,";
				com.CommandText+="Com_number=@Com_number,";
				com.CommandText+="PhoneNo=@PhoneNo,";
				com.CommandText+="Email=@Email,";
				com.CommandText+="Reg_date='"+System.DateTime.Now.ToString("u").Substring(0,10)+"' ";
				// The update reuses the same filter, so it changes every row that matches it.
				com.CommandText+=q;
		
			}
			#endregion
			com.ExecuteNonQuery();
		}
	}
}
