/*
 * Reads and writes tax-invoice data through one OLE DB connection. It builds report rows for a
 * New_tax invoice, lists categories and margin mappings, loads Tax slips with their partner and
 * product data, sums BuySell records, and inserts or updates Tax rows. Every query runs on the
 * shared Oledbcomm command and is read with Oledbreader or filled through Oledbadapter. Each
 * method that binds '?' parameters clears them before binding and again in finally, so leftover
 * values never reach the next caller's query. Many methods return the shared dt field, so a table
 * returned by one call is replaced by the next call, not modified.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO;
using System.Management;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
namespace selvalin
{
	public partial class DBCONN
	{
		/// <summary>
		/// Builds a one-row table with supplier columns (s*) and customer columns (c*) for one
		/// New_tax record, plus the stamp path. It uses a local dt, not the shared field, so later
		/// calls do not replace the table it returns.
		/// </summary>
		public DataTable Crystal_member_new( int new_tax_num )
		{
			DataRow dr;
			DataTable dt;
			dt = new DataTable( "users" );

			dt.Columns.Add( "snumber" );
			dt.Columns.Add( "snames" );
			dt.Columns.Add( "sname" );
			dt.Columns.Add( "sphone" );
			dt.Columns.Add( "saddress" );
			dt.Columns.Add( "soption1" );
			dt.Columns.Add( "soption2" );

			dt.Columns.Add( "cnumber" );
			dt.Columns.Add( "cnames" );
			dt.Columns.Add( "cname" );
			dt.Columns.Add( "cphone" );
			dt.Columns.Add( "caddress" );
			dt.Columns.Add( "coption1" );
			dt.Columns.Add( "coption2" );
			dt.Columns.Add( "sfax" );
			dt.Columns.Add( "office" );

			dt.Columns.Add( "stamp" );

			// This call sits outside the try, so an exception from it reaches the caller. Removing
			// dashes and trimming lets "123-45-67890" and "1234567890" compare as equal at the
			// moserial check below.
			string my_serial = this.Db_load_admin_serial( )[ 0 ].Replace( "-", "" ).Trim( );

			try
			{
				// The row is added before the query so that Rows[0] exists even when no New_tax
				// row matches; its columns then stay unset.
				dr = dt.NewRow( );
				dt.Rows.Add( dr );

				// new_tax_num is an int, so only a number can enter the SQL text here.
				Oledbcomm.CommandText = "SELECT atype,onames,oname,oserial,ooption1,ooption2,oaddress1,oaddress2,monames,moname,moserial,mooption1,mooption2,mzipcode,moaddress1,moaddress2 FROM New_tax where num=" + new_tax_num;

				Oledbreader = Oledbcomm.ExecuteReader( );
				// If several rows come back, each one overwrites Rows[0], so the last row read
				// wins.
				while( Oledbreader.Read( ) )
				{
					try
					{
						// The sides are chosen here. When atype is "1" and the dashless moserial
						// equals this company's serial, the o* fields fill the supplier side and
						// the mo* fields fill the customer side. Every other row swaps them.
						// Example: atype "1" and moserial "123-45-67890" with my_serial
						// "1234567890" gives snumber = oserial and cnumber = moserial.
						if( ( Oledbreader[ "atype" ].ToString( ) == "1") && ( Oledbreader[ "moserial" ].ToString( ).Replace( "-", "" ).Trim( ) == my_serial ) )
						{
							dt.Rows[ 0 ][ "snumber" ] = Oledbreader[ "oserial" ].ToString( );
							dt.Rows[ 0 ][ "snames" ] = Oledbreader[ "onames" ].ToString( );
							dt.Rows[ 0 ][ "sname" ] = Oledbreader[ "oname" ].ToString( );
							dt.Rows[ 0 ][ "sphone" ] = "";
							// The two address parts are joined with one space, so two empty parts
							// give " ".
							dt.Rows[ 0 ][ "saddress" ] = Oledbreader[ "oaddress1" ].ToString( ) + " " + Oledbreader[ "oaddress2" ].ToString( );
							dt.Rows[ 0 ][ "soption1" ] = Oledbreader[ "ooption1" ].ToString( );
							dt.Rows[ 0 ][ "soption2" ] = Oledbreader[ "ooption2" ].ToString( );
							dt.Rows[ 0 ][ "sfax" ] = "";
							dt.Rows[ 0 ][ "office" ] = "";

							dt.Rows[ 0 ][ "cnumber" ] = Oledbreader[ "moserial" ].ToString( );
							dt.Rows[ 0 ][ "cnames" ] = Oledbreader[ "monames" ].ToString( );
							dt.Rows[ 0 ][ "cname" ] = Oledbreader[ "moname" ].ToString( );
							dt.Rows[ 0 ][ "cphone" ] = "";
							dt.Rows[ 0 ][ "caddress" ] = Oledbreader[ "moaddress1" ].ToString( ) + " " + Oledbreader[ "moaddress2" ].ToString( );
							dt.Rows[ 0 ][ "coption1" ] = Oledbreader[ "mooption1" ].ToString( );
							dt.Rows[ 0 ][ "coption2" ] = Oledbreader[ "mooption2" ].ToString( );
						}
						else
						{
							dt.Rows[ 0 ][ "snumber" ] = Oledbreader[ "moserial" ].ToString( );
							dt.Rows[ 0 ][ "snames" ] = Oledbreader[ "monames" ].ToString( );
							dt.Rows[ 0 ][ "sname" ] = Oledbreader[ "moname" ].ToString( );
							dt.Rows[ 0 ][ "sphone" ] = "";
							dt.Rows[ 0 ][ "saddress" ] = Oledbreader[ "moaddress1" ].ToString( ) + " " + Oledbreader[ "moaddress2" ].ToString( );
							dt.Rows[ 0 ][ "soption1" ] = Oledbreader[ "mooption1" ].ToString( );
							dt.Rows[ 0 ][ "soption2" ] = Oledbreader[ "mooption2" ].ToString( );
							dt.Rows[ 0 ][ "sfax" ] = "";
							dt.Rows[ 0 ][ "office" ] = "";

							dt.Rows[ 0 ][ "cnumber" ] = Oledbreader[ "oserial" ].ToString( );
							dt.Rows[ 0 ][ "cnames" ] = Oledbreader[ "onames" ].ToString( );
							dt.Rows[ 0 ][ "cname" ] = Oledbreader[ "oname" ].ToString( );
							dt.Rows[ 0 ][ "cphone" ] = "";
							dt.Rows[ 0 ][ "caddress" ] = Oledbreader[ "oaddress1" ].ToString( ) + " " + Oledbreader[ "oaddress2" ].ToString( );
							dt.Rows[ 0 ][ "coption1" ] = Oledbreader[ "ooption1" ].ToString( );
							dt.Rows[ 0 ][ "coption2" ] = Oledbreader[ "ooption2" ].ToString( );
						}
					}
					catch( Exception ex )
					{
						exception( ex.ToString( ) );
					}
				}
				Oledbreader.Close( );

				try
				{
					// A null stamp throws at Trim, and the inner catch reports it. The path is
					// stored only when the file exists, so "stamp" stays unset otherwise.
					if( stamp.Trim( ) != "" )
					{
						FileInfo fi = new FileInfo( stamp );
						if( fi.Exists )
						{
							dt.Rows[ 0 ][ "stamp" ] = stamp;
						}
					}
				}
				catch( Exception ex )
				{
					exception( ex.ToString( ) );
				}
			}
			catch( Exception ex )
			{
				exception( ex.ToString( ) );
			}
			// After a caught failure the table is still returned with its single row, possibly
			// only partly filled.
			return dt;
		}

		/// <summary>
		/// Fills the shared dt with num, ccode and cname from Category. An empty keyword returns
		/// every row ordered by num. Any other keyword matches cname as a substring with no ORDER
		/// BY; for example "ab" binds "%ab%". A null keyword skips the empty check and binds "%%".
		/// </summary>
		public DataTable Db_basic_cate2( string keyword )
		{
			dt = new DataTable( "cate" );
			try
			{
				Oledbcomm.Parameters.Clear( );
				if( keyword == "" )
				{
					Oledbcomm.CommandText = "select num,ccode,cname from Category order by num";
				}
				else
				{
					Oledbcomm.CommandText = "select num,ccode,cname from Category where cname like ?";
					Oledbcomm.Parameters.AddWithValue( "?", "%" + keyword + "%" );
				}
				// The adapter reuses the shared command, so its text and parameters must be set
				// before Fill. The finally block clears the parameters afterwards.
				Oledbadapter.SelectCommand = this.Oledbcomm;
				Oledbadapter.Fill( dt );
			}
			catch( Exception ex )
			{
				exception( ex.ToString( ) );
			}
			finally
			{
				Oledbcomm.Parameters.Clear( );
			}
			return dt;
		}

		/// <summary>
		/// Follows the same pattern as Db_basic_cate2, but for Tcategory with tcode and tname. The
		/// keyword branch is unordered.
		/// </summary>
		public DataTable Db_basic_tema2( string keyword )
		{
			dt = new DataTable( "tema" );
			try
			{
				Oledbcomm.Parameters.Clear( );
				if( keyword == "" )
				{
					Oledbcomm.CommandText = "select num,tcode,tname from Tcategory order by num";
				}
				else
				{
					Oledbcomm.CommandText = "select num,tcode,tname from Tcategory where tname like ?";
					Oledbcomm.Parameters.AddWithValue( "?", "%" + keyword + "%" );
				}
				Oledbadapter.SelectCommand = this.Oledbcomm;
				Oledbadapter.Fill( dt );
			}
			catch( Exception ex )
			{
				exception( ex.ToString( ) );
			}
			finally
			{
				Oledbcomm.Parameters.Clear( );
			}
			return dt;
		}

		/// <summary>
		/// Follows the same pattern for Margin_group. Unlike the two methods above, the keyword
		/// branch also orders by num.
		/// </summary>
		public DataTable Db_basic_m_group2( string keyword )
		{
			dt = new DataTable( "m_group" );
			try
			{
				Oledbcomm.Parameters.Clear( );
				if( keyword == "" )
				{
					Oledbcomm.CommandText = "select num,mg_code,mg_name from Margin_group order by num";
				}
				else
				{
					Oledbcomm.CommandText = "select num,mg_code,mg_name from Margin_group where mg_name like ? order by num";
					Oledbcomm.Parameters.AddWithValue( "?", "%" + keyword + "%" );
				}
				Oledbadapter.SelectCommand = this.Oledbcomm;
				Oledbadapter.Fill( dt );
			}
			catch( Exception ex )
			{
				exception( ex.ToString( ) );
			}
			finally
			{
				Oledbcomm.Parameters.Clear( );
			}
			return dt;
		}

		/// <summary>
		/// Lists Margin_cate rows into four string columns: num, the margin group name (mg), the
		/// category name (cate) and margin. Both names are resolved by left joins on mg_num and
		/// cate_num.
		/// </summary>
		public DataTable Db_basic_m_cate2( string keyword )
		{
			string sql = "";
			DataRow dr;
			DataTable dt2 = new DataTable( "cate" );
			dt = new DataTable( "m_cate" );
			dt.Columns.Add( "num" );
			dt.Columns.Add( "mg" );
			dt.Columns.Add( "cate" );
			dt.Columns.Add( "margin" );

			// Access-style SQL nests a FROM clause with more than one join in parentheses. Because
			// the joins are left outer joins, a margin row whose group or category is missing is
			// still returned, with a null name.
			sql = "SELECT MC.num,mg_names,cnames,margin ";
			sql += "FROM  (Margin_cate AS MC ";
			sql += "LEFT OUTER JOIN ";
			sql += "(SELECT MG.num,mg_name AS mg_names ";
			sql += "FROM  Margin_group AS MG ";
			sql += ")  AS MG ON(MG.num = MC.mg_num)) ";

			sql += "LEFT OUTER JOIN ";
			sql += "(SELECT CA.num,cname AS cnames ";
			sql += "FROM  Category AS CA ";
			sql += ")  AS CA ON(CA.num = MC.cate_num) ";

			Oledbcomm.Parameters.Clear( );
			// The filter goes after the joins so it can use the alias cnames. The parameter can be
			// bound before CommandText is set because text and parameters are held separately.
			if( keyword != "" )
			{
				sql = sql + "where cnames like ? ";
				Oledbcomm.Parameters.AddWithValue( "?", "%" + keyword + "%" );
			}

			Oledbcomm.CommandText = sql;

			try
			{
				Oledbreader = Oledbcomm.ExecuteReader( );
				while( this.Oledbreader.Read( ) )
				{
					try
					{
						// Rows whose num reads as an empty string are skipped. A failure on one
						// row is reported, and reading continues with the next row.
						if( this.Oledbreader[ "num" ].ToString( ) != "" )
						{
							dr = dt.NewRow( );
							dr[ "num" ] = this.Oledbreader[ "num" ];
							dr[ "mg" ] = this.Oledbreader[ "mg_names" ];
							dr[ "cate" ] = this.Oledbreader[ "cnames" ];
							dr[ "margin" ] = this.Oledbreader[ "margin" ];
							dt.Rows.Add( dr );
						}
					}
					catch( Exception ex )
					{
						exception( ex.ToString( ) );
					}
				}
				this.Oledbreader.Close( );
			}
			catch( Exception ex )
			{
				exception( ex.ToString( ) );
			}
			finally
			{
				Oledbcomm.Parameters.Clear( );
			}
			return dt;
		}

		/// <summary>
		/// Mirrors Db_basic_m_cate2 for Margin_tcate joined to Tcategory on tcate_num. Aliasing
		/// tname as cnames keeps the same column names and WHERE clause, so callers receive the
		/// same four columns.
		/// </summary>
		public DataTable Db_basic_m_tcate2( string keyword )
		{
			string sql = "";
			DataRow dr;
			DataTable dt2 = new DataTable( "tcate" );
			dt = new DataTable( "m_tcate" );
			dt.Columns.Add( "num" );
			dt.Columns.Add( "mg" );
			dt.Columns.Add( "cate" );
			dt.Columns.Add( "margin" );

			sql = "SELECT MC.num,mg_names,cnames,margin ";
			sql += "FROM  (Margin_tcate AS MC ";
			sql += "LEFT OUTER JOIN ";
			sql += "(SELECT MG.num,mg_name AS mg_names ";
			sql += "FROM  Margin_group AS MG ";
			sql += ")  AS MG ON(MG.num = MC.mg_num)) ";

			sql += "LEFT OUTER JOIN ";
			sql += "(SELECT CA.num,tname AS cnames ";
			sql += "FROM  Tcategory AS CA ";
			sql += ")  AS CA ON(CA.num = MC.tcate_num) ";

			Oledbcomm.Parameters.Clear( );
			if( keyword != "" )
			{
				sql = sql + "where cnames like ? ";
				Oledbcomm.Parameters.AddWithValue( "?", "%" + keyword + "%" );
			}

			Oledbcomm.CommandText = sql;

			try
			{
				Oledbreader = Oledbcomm.ExecuteReader( );
				while( Oledbreader.Read( ) )
				{
					try
					{
						if( this.Oledbreader[ "num" ].ToString( ) != "" )
						{
							dr = dt.NewRow( );
							dr[ "num" ] = this.Oledbreader[ "num" ];
							dr[ "mg" ] = this.Oledbreader[ "mg_names" ];
							dr[ "cate" ] = this.Oledbreader[ "cnames" ];
							dr[ "margin" ] = this.Oledbreader[ "margin" ];
							dt.Rows.Add( dr );
						}
					}
					catch( Exception ex )
					{
						exception( ex.ToString( ) );
					}
				}
				this.Oledbreader.Close( );
			}
			catch( Exception ex )
			{
				exception( ex.ToString( ) );
			}
			finally
			{
				Oledbcomm.Parameters.Clear( );
			}
			return dt;
		}

		/// <summary>
		/// Returns false when sbill_seq reads "0" and true for any other value. A null sbill_seq
		/// reads as "" and so returns true. When no row matches, ExecuteScalar returns null and
		/// ToString throws; the empty catch then falls through to return false. save_issu_seqno
		/// writes sbill_seq=1, after which this method returns true for that row.
		/// </summary>
		public bool tax_send_check( string new_tax_num )
		{
			try
			{
				Oledbcomm.Parameters.Clear( );
				this.Oledbcomm.CommandText = "select sbill_seq from New_tax where num=?";
				Oledbcomm.Parameters.AddWithValue( "?", new_tax_num ?? "" );
				if( Oledbcomm.ExecuteScalar( ).ToString( ) == "0" )
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			catch
			{
			}
			finally
			{
				Oledbcomm.Parameters.Clear( );
			}
			return false;
		}

		/// <summary>
		/// Loads one New_tax row with all its columns, then appends this company's Admin data as s*
		/// columns and an oemail column. Problems are reported through RowError on Rows[0] instead
		/// of exceptions, so callers must check the row for errors. An exception from the Fill
		/// itself is not caught, and it reaches the caller once finally has run.
		/// </summary>
		public DataTable tax_load_data( string tax_num )
		{
			
			Oledbcomm.Parameters.Clear( );
			Oledbcomm.CommandText = "select * from New_tax where num=?";
			Oledbcomm.Parameters.AddWithValue( "?", tax_num ?? "" );
			Oledbadapter.SelectCommand = Oledbcomm;
			dt = null;
			dt = new DataTable( "tax_data" );
			try
			{
				Oledbadapter.Fill( dt );
			}
			finally
			{
				Oledbcomm.Parameters.Clear( );
			}

			// Only a result of exactly one row goes on. Two or more rows fall into the else
			// branch, which marks the first row as failed.
			if( dt.Rows.Count == 1 )
			{
				try
				{
					dt.Columns.Add( "snumber" );
					dt.Columns.Add( "snames" );
					dt.Columns.Add( "sname" );
					dt.Columns.Add( "sphone" );
					dt.Columns.Add( "saddress" );
					dt.Columns.Add( "soption1" );
					dt.Columns.Add( "soption2" );
					dt.Columns.Add( "semail" );
					dt.Columns.Add( "sweb_id" );

					// The parameters were already cleared in finally, so this query runs without
					// bound values. Admin is read without a WHERE clause, and each row overwrites
					// Rows[0], so the last row wins.
					Oledbcomm.CommandText = "select serial,company_name,president,phone,address1,address2,cate1,cate2,email,web_id from Admin";

					Oledbreader = Oledbcomm.ExecuteReader( );
					while( Oledbreader.Read( ) )
					{
						try
						{
							dt.Rows[ 0 ][ "snumber" ] = Oledbreader[ "serial" ].ToString( );
							dt.Rows[ 0 ][ "snames" ] = Oledbreader[ "company_name" ].ToString( );
							dt.Rows[ 0 ][ "sname" ] = Oledbreader[ "president" ].ToString( );
							dt.Rows[ 0 ][ "sphone" ] = Oledbreader[ "phone" ].ToString( );
							dt.Rows[ 0 ][ "saddress" ] = Oledbreader[ "address1" ].ToString( ).Trim( ) + " " + Oledbreader[ "address2" ].ToString( ).Trim( );
							dt.Rows[ 0 ][ "soption1" ] = Oledbreader[ "cate1" ].ToString( );
							dt.Rows[ 0 ][ "soption2" ] = Oledbreader[ "cate2" ].ToString( );
							dt.Rows[ 0 ][ "semail" ] = Oledbreader[ "email" ].ToString( );
							dt.Rows[ 0 ][ "sweb_id" ] = Oledbreader[ "web_id" ].ToString( );
						}
						catch( Exception ex )
						{
							exception( ex.ToString( ) );
						}
					}
					Oledbreader.Close( );
				}
				catch( Exception ex )
				{
					exception( ex.ToString( ) );
					// A failure while reading Admin returns the table at once, marked with this
					// message, before the web id and email checks.
					dt.Rows[ 0 ].RowError = "자사의 사업장 정보를 가져오지 못했습니다.";
					return dt;
				}
			}
			else
			{
				// With zero rows an empty row is added so the error can be set on Rows[0].
				if( dt.Rows.Count == 0 )
				{
					dt.Rows.Add( dt.NewRow( ) );
				}
				dt.Rows[ 0 ].RowError = "세금계산서 정보를 가져오지 못했습니다.";
				return dt;
			}

			// The web id is checked before the email, so only the first missing value is reported,
			// and the method returns before adding oemail.
			if( dt.Rows[ 0 ][ "sweb_id" ].ToString( ) == "" )
			{
				dt.Rows[ 0 ].RowError = "자사정보에 홈페이지 아이디가 설정되어 있지 않습니다. \n기초정보등록 - 자사정보등록에서 웹아이디를 설정해 주십시요.";
				return dt;
			}
			if( dt.Rows[ 0 ][ "semail" ].ToString( ) == "" )
			{
				dt.Rows[ 0 ].RowError = "자사정보에 이메일정보가 설정되어 있지 않습니다. \n기초정보등록 - 자사정보등록에서 이메일을 설정해 주십시요.";
				return dt;
			}

			// The partner email is taken from Office when o_num is not "0". It falls back to the
			// company email when o_num is "0", when no Office row exists (ExecuteScalar returns
			// null and the throw is swallowed), or when the stored email is empty.
			dt.Columns.Add( "oemail" );
			dt.Rows[ 0 ][ "oemail" ] = "";

			if( dt.Rows[ 0 ][ "o_num" ].ToString( ) != "0" )
			{
				try
				{
					Oledbcomm.CommandText = "select oemail from Office where num=" + dt.Rows[ 0 ][ "o_num" ].ToString( );
					dt.Rows[ 0 ][ "oemail" ] = Oledbcomm.ExecuteScalar( ).ToString( );
				}
				catch { }
			}

			if( dt.Rows[ 0 ][ "oemail" ].ToString( ) == "" )
			{
				dt.Rows[ 0 ][ "oemail" ] = dt.Rows[ 0 ][ "semail" ];
			}
			return dt;
		}


		/// <summary>
		/// OLE DB binds '?' parameters by position and ignores their names, so sbill_seq must be
		/// added before num. The method returns true once ExecuteNonQuery completes, even if no row
		/// matched. It returns false only after a reported exception.
		/// </summary>
		public bool save_sbill_seq( string sbill_seq, string tax_num )
		{
			try
			{
				Oledbcomm.Parameters.Clear( );
				Oledbcomm.CommandText = "update New_tax set sbill_seq=? where num=?";
				Oledbcomm.Parameters.AddWithValue( "?", sbill_seq ?? "" );
				Oledbcomm.Parameters.AddWithValue( "?", tax_num ?? "" );
				Oledbcomm.ExecuteNonQuery( );
				return true;
			}
			catch( Exception ex )
			{
				exception( ex.ToString( ) );
			}
			finally
			{
				Oledbcomm.Parameters.Clear( );
			}
			return false;
		}

		/// <summary>
		/// Sets sbill_seq to 1 and stat_code to '02' along with the issue number and id. The three
		/// values are bound in placeholder order. The method returns true even when no row matched
		/// tax_num.
		/// </summary>
		public bool save_issu_seqno(string strIssuSeqNo, string strIssuId, string tax_num)
		{
			try
			{
				Oledbcomm.Parameters.Clear();
				Oledbcomm.CommandText = "update New_tax set sbill_seq=1, stat_code='02', issu_seqno=?, issu_id=? where num=?";
				Oledbcomm.Parameters.AddWithValue("?", strIssuSeqNo ?? "");
				Oledbcomm.Parameters.AddWithValue("?", strIssuId ?? "");
				Oledbcomm.Parameters.AddWithValue("?", tax_num ?? "");
				Oledbcomm.ExecuteNonQuery();
				return true;
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
			finally
			{
				Oledbcomm.Parameters.Clear();
			}
			return false;
		}
		
	
		/// <summary>
		/// Returns 11 strings for a Tax slip. [0] is the date as yyyy-MM-dd, [1] the amount and [2]
		/// amount_option. [3] to [9] hold the partner's name, representative, serial, address1,
		/// address2, cate1 and cate2. [10] stays "". Every slot starts as "", so a missing slip
		/// yields blanks, not nulls.
		/// </summary>
		public string[] tax_load_office( long tax_num)
		{
			int tax_option = 0;
			string off_num = "";
			string[] data = new string[11];
			for (int i = 0; i < data.Length; i++ )
			{
				data[ i ] = "";
			}
			try
			{
				Oledbcomm.CommandText = "select t_date,d_type,o_num,amount_option,amount from Tax where num=" + tax_num;
				Oledbreader = Oledbcomm.ExecuteReader();
				while ( Oledbreader.Read())
				{
					try
					{
						// The "u" format begins with year-month-day, so the first ten characters
						// are the date part.
						data[ 0 ] = Oledbreader.GetDateTime( 0 ).ToString( "u" ).Substring( 0, 10 );
						// GetInt32 throws if d_type is not stored as a 32-bit integer. The catch
						// then leaves tax_option at 0, and the method returns only the slip fields
						// read before the throw.
						tax_option = Oledbreader.GetInt32( 1 );
						off_num = Oledbreader[ 2 ].ToString( );
						data[ 2 ] = Oledbreader[ 3 ].ToString( );
						data[ 1 ] = Oledbreader[ 4 ].ToString( );
					}
					catch ( Exception ex )
					{
						exception( ex.ToString( ) );
					}
				}
				Oledbreader.Close( );

				// d_type 3 and 7 take the partner from Office, 2 and 6 from the per-slip
				// Tax_office copy; other types have no partner data to load.
				if( ( tax_option == 3) || ( tax_option == 7 ) )
				{
					// d_type 3 or 7 reads the shared Office row through o_num. The query for 2 or
					// 6 below reads the slip's own Tax_office row through t_num. Both select their
					// columns in the same order, so one loop fills [3] to [9].
					Oledbcomm.CommandText = "select onames,oname,oserial,oaddress1,oaddress2,ooption1,ooption2 from Office where num=" + off_num;
				}
				else if ( ( tax_option == 2) || ( tax_option == 6 ) )
				{
					Oledbcomm.CommandText = "select c_name,p_name,serial,address1,address2,cate1,cate2 from Tax_office where t_num=" + tax_num;
				}
				else
				{
					return data;
				}

				Oledbreader = Oledbcomm.ExecuteReader( );
				while( Oledbreader.Read( ) )
				{
					try
					{
						data[ 3 ] = Oledbreader[ 0 ].ToString( );
						data[ 4 ] = Oledbreader[ 1 ].ToString( );
						data[ 5 ] = Oledbreader[ 2 ].ToString( );
						data[ 6 ] = Oledbreader[ 3 ].ToString( );
						data[ 7 ] = Oledbreader[ 4 ].ToString( );
						data[ 8 ] = Oledbreader[ 5 ].ToString( );
						data[ 9 ] = Oledbreader[ 6 ].ToString( );
					}
					catch( Exception ex )
					{
						exception( ex.ToString( ) );
					}
				}
				Oledbreader.Close( );
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
			return data;
		}

		/// <summary>
		/// Fills the shared dt with the Tax_products rows of one slip. A failure is reported, and
		/// the table is returned empty or partly filled.
		/// </summary>
		public DataTable tax_load_product( long tax_num)
		{
			dt = new DataTable( "product" );
			try
			{
				Oledbcomm.CommandText = "select p_name,p_standard,p_unit,p_stock,p_price,p_tax,p_punit,p_code from Tax_products where t_num=" + tax_num;
				Oledbadapter.SelectCommand = this.Oledbcomm;
				Oledbadapter.Fill( dt );
			}
			catch( Exception ex )
			{
				exception( ex.ToString( ) );
			}
			return dt;
		}

		/// <summary>
		/// Returns the seven Office fields in query order: onames, oname, oserial, oaddress1,
		/// oaddress2, ooption1, ooption2. All seven stay "" when no row matches or the query fails.
		/// </summary>
		public string[] tax_all_office ( long office_num )
		{
			string[] data;
			data = new string[7];
			for (int i = 0; i < data.Length; i++ )
			{
				data[ i ] = "";
			}
			try
			{
				Oledbcomm.CommandText = "select onames,oname,oserial,oaddress1,oaddress2,ooption1,ooption2 from Office where num=" + office_num;

				Oledbreader = Oledbcomm.ExecuteReader();
				while( Oledbreader.Read( ) )
				{
					try
					{
						data[ 0 ] = Oledbreader[ 0 ].ToString( );
						data[ 1 ] = Oledbreader[ 1 ].ToString( );
						data[ 2 ] = Oledbreader[ 2 ].ToString( );
						data[ 3 ] = Oledbreader[ 3 ].ToString( );
						data[ 4 ] = Oledbreader[ 4 ].ToString( );
						data[ 5 ] = Oledbreader[ 5 ].ToString( );
						data[ 6 ] = Oledbreader[ 6 ].ToString( );
					}
					catch( Exception ex )
					{
						exception( ex.ToString( ) );
					}
				}
				Oledbreader.Close( );
			}
			catch ( Exception ex )
			{
				exception( ex.ToString( ) );
			}
			return data;
		}

		/// <summary>
		/// Sums a list of BuySell keyindex values. [0] holds the product name of the first key's
		/// product, or its p_num when Products has no name for it. [1] is the total count of
		/// BuySell_products rows minus one. [2] and [3] are the summed supply_price and
		/// amount_price. [4] is "". Exceptions from the queries are not caught here and reach the
		/// caller.
		/// </summary>
		public string[] tax_all_products(ArrayList number)
		{
			string[] data = new string[5];
			long all_num = 0;
			long all_supply = 0;
			long all_amount = 0;
			long price_total = all_num;
			all_amount = all_num;
			all_supply = all_num;
			data[ 0 ] = data[ 1 ] = data[ 2 ] = data[ 3 ] = data[ 4 ] = "";
			try
			{
				for( int i = 0; i < number.Count; i++ )
				{
					// Only the first key is used for the product name. The last non-empty p_num
					// read for it is then looked up in Products.
					if( i == 0 )
					{
						Oledbcomm.Parameters.Clear( );
						Oledbcomm.CommandText = "select p_num from BuySell_products where keyindex=?";
						Oledbcomm.Parameters.AddWithValue( "?", number[ i ].ToString( ) );
						Oledbreader = Oledbcomm.ExecuteReader( );
						while( Oledbreader.Read( ) )
						{
							try
							{
								if( Oledbreader[ 0 ].ToString( ) != "" )
								{
									data[ 0 ] = Oledbreader[ 0 ].ToString( );
								}
							}
							catch( Exception ex )
							{
								exception( ex.ToString( ) );
							}
						}
						Oledbreader.Close( );
						if( data[ 0 ] != "" )
						{
							Oledbcomm.Parameters.Clear( );
							Oledbcomm.CommandText = "select pname from Products where num=?";
							Oledbcomm.Parameters.AddWithValue( "?", data[ 0 ] );
							Oledbreader = Oledbcomm.ExecuteReader( );
							while( Oledbreader.Read( ) )
							{
								try
								{
									if( Oledbreader[ 0 ].ToString( ) != "" )
									{
										data[ 0 ] = Oledbreader[ 0 ].ToString( );
									}
								}
								catch( Exception ex )
								{
									exception( ex.ToString( ) );
								}
							}
							Oledbreader.Close( );
						}
					}

					Oledbcomm.Parameters.Clear( );
					Oledbcomm.CommandText = "select supply_price,amount_price from BuySell where keyindex=?";
					Oledbcomm.Parameters.AddWithValue( "?", number[ i ].ToString( ) );
					Oledbreader = Oledbcomm.ExecuteReader( );
					while( Oledbreader.Read( ) )
					{
						try
						{
							// A BuySell row adds to the totals only when both prices are
							// non-empty, so a row missing either price adds nothing to either sum.
							if( ( Oledbreader[ 0 ].ToString( ) != "" ) && ( Oledbreader[ 1 ].ToString( ) != "" ) )
							{
								all_supply += ConvertInt64( Oledbreader[ 0 ].ToString( ) );
								all_amount += ConvertInt64( Oledbreader[ 1 ].ToString( ) );
							}
						}
						catch( Exception ex )
						{
							exception( ex.ToString( ) );
						}
					}
					Oledbreader.Close( );

					Oledbcomm.Parameters.Clear( );
					Oledbcomm.CommandText = "select count(*) from BuySell_products where keyindex=?";
					Oledbcomm.Parameters.AddWithValue( "?", number[ i ].ToString( ) );
					Oledbreader = Oledbcomm.ExecuteReader( );
					while( Oledbreader.Read( ) )
					{
						try
						{
							if( Oledbreader[ 0 ].ToString( ) != "" )
							{
								price_total += ConvertInt64( Oledbreader[ 0 ].ToString( ) );
							}
						}
						catch( Exception ex )
						{
							exception( ex.ToString( ) );
						}
					}
					Oledbreader.Close( );
				}
			}
			finally
			{
				Oledbcomm.Parameters.Clear( );
			}
			// Example: two keys with 3 and 2 product rows give a count of 5, so [1] is "4". An
			// empty list gives "-1".
			data[ 1 ] = ( price_total - 1 ).ToString( );
			data[ 2 ] = all_supply.ToString( );
			data[ 3 ] = all_amount.ToString( );

			return data;
		}

		/// <summary>
		/// Lists Tax slips whose t_date lies between the two dates. CDATE converts the bound
		/// strings in SQL. A type of "매출" keeps d_type below 5; any other value keeps d_type above
		/// 4. keyindex gets Tax.num and num gets t_num.
		/// </summary>
		public DataTable tax_load_list( string s_date, string e_date, string type )
		{
			dt = new DataTable( "list" );
			dt.Columns.Add( "num" );
			dt.Columns.Add( "date" );
			dt.Columns.Add( "class" );
			dt.Columns.Add( "office" );
			dt.Columns.Add( "price" );
			dt.Columns.Add( "b_num" );
			dt.Columns.Add( "type" );
			dt.Columns.Add( "keyindex" );

			try
			{
				Oledbcomm.Parameters.Clear( );
				if( type == "매출" )
				{
					// The office name comes from the slip's Tax_office row when d_type is 2 (or 6
					// in the other branch). Otherwise it comes from Office.onames through o_num.
					Oledbcomm.CommandText = "SELECT T.num,T.t_num,t_date,IIF((d_type=2),cname,o_name) AS office,d_type,b_num,total_price ";
				}
				else
				{
					Oledbcomm.CommandText = "SELECT T.num,T.t_num,t_date,IIF((d_type=6),cname,o_name) AS office,d_type,b_num,total_price ";
				}
				Oledbcomm.CommandText += "FROM (Tax AS T LEFT OUTER JOIN (SELECT t_num, c_name AS cname ";
				Oledbcomm.CommandText += "FROM Tax_office AS S1)  AS S1 ON(T.num = S1.t_num)) ";
				Oledbcomm.CommandText += "LEFT OUTER JOIN(SELECT S2.num,onames AS o_name ";
				if( type == "매출" )
				{
					Oledbcomm.CommandText += "FROM    Office AS S2)  AS S2 ON(T.o_num = S2.num) where t_date>=cdate(?) and t_date<=cdate(?) and d_type<5";
				}
				else
				{
					Oledbcomm.CommandText += "FROM    Office AS S2)  AS S2 ON(T.o_num = S2.num) where t_date>=cdate(?) and t_date<=cdate(?) and d_type>4";
				}
				Oledbcomm.Parameters.AddWithValue( "?", s_date ?? "" );
				Oledbcomm.Parameters.AddWithValue( "?", e_date ?? "" );
				Oledbreader = Oledbcomm.ExecuteReader( );
				while( Oledbreader.Read( ) )
				{
					try
					{
						DataRow dr;
						dr = dt.NewRow( );
						dr[ "keyindex" ] = Oledbreader[ "num" ];
						dr[ "num" ] = Oledbreader[ "t_num" ];
						dr[ "type" ] = Oledbreader[ "d_type" ];

						// A d_type that does not parse as an integer throws here, and the catch
						// drops that one row. Rows below 5 get the first class label and all
						// others the second.
						if ( System.Convert.ToInt32( Oledbreader[ "d_type" ].ToString( ) ) < 5 )
						{
							dr[ "class" ] = "매출";
						}
						else
						{
							dr[ "class" ] = "매입";
						}
						dr[ "b_num" ] = Oledbreader[ "b_num" ];
						dr[ "price" ] = com_clong( Oledbreader[ "total_price" ].ToString( ), true );
						dr[ "office" ] = Oledbreader[ "office" ];
						dr[ "date" ] = Oledbreader.GetDateTime( 2 ).ToString( "u" ).Substring( 0, 10 );
						dt.Rows.Add( dr );
					}
					catch( Exception ex )
					{
						exception( ex.ToString( ) );
					}
				}
				Oledbreader.Close( );
			}
			catch( Exception ex )
			{
				exception( ex.ToString( ) );
			}
			finally
			{
				Oledbcomm.Parameters.Clear( );
			}
			return dt;
		}

		/// <summary>
		/// A company state of "Y" becomes 1, and any other value, null included, becomes 0. Only
		/// one of those two digits is placed into the SQL text; the status code and issue number
		/// are bound in placeholder order. Every row with that issu_seqno is updated. Exceptions
		/// reach the caller after the parameters are cleared.
		/// </summary>
		public void new_tax_state_update( string issu_seqno, string strStatCode, string strCompanyState )
		{
			if( strCompanyState == "Y" )
			{
				strCompanyState = "1";
			}
			else
			{
				strCompanyState = "0";
			}

			Oledbcomm.Parameters.Clear( );
			Oledbcomm.CommandText = "UPDATE new_tax SET stat_code=?, company_state=" + strCompanyState + " WHERE issu_seqno=?";
			Oledbcomm.Parameters.AddWithValue( "?", strStatCode ?? "" );
			Oledbcomm.Parameters.AddWithValue( "?", issu_seqno ?? "" );
			try
			{
				Oledbcomm.ExecuteNonQuery( );
			}
			finally
			{
				Oledbcomm.Parameters.Clear( );
			}
		}

		public DataTable new_tax_load_list( string s_date, string e_date, string type, string o_num )
		{
			dt = new DataTable( "list" );
			try
			{
				Oledbcomm.Parameters.Clear( );
				if( type == "매출" )
				{
					// The empty err_msg column is returned for callers to fill. This branch keeps
					// atype=2 rows and the sbill column.
					Oledbcomm.CommandText = "select num,tax_number,tax_option,stat_code,company_state,pdate,onames,supply_price,tax_price,total_price,memos, '' AS err_msg,tax_option_sub,sbill_seq as sbill, issu_seqno, issu_id from New_tax where pdate>=cdate(?) and pdate<=cdate(?) and atype=2";
				}
				else
				{
					Oledbcomm.CommandText = "select num,tax_number,tax_option,stat_code,company_state,pdate,monames,supply_price,tax_price,total_price,memos, '' AS err_msg,tax_option_sub,sbill_seq as sbill, issu_seqno, issu_id, onames, moserial from New_tax where pdate>=cdate(?) and pdate<=cdate(?) and atype=1";
				}
				Oledbcomm.Parameters.AddWithValue( "?", s_date ?? "" );
				Oledbcomm.Parameters.AddWithValue( "?", e_date ?? "" );

				// The optional o_num filter is added after the two date parameters and before
				// ORDER BY, so its parameter is the third one bound, matching the third '?'.
				if( o_num != "" )
				{
					Oledbcomm.CommandText = Oledbcomm.CommandText + " and o_num=?";
					Oledbcomm.Parameters.AddWithValue( "?", o_num );
				}

				Oledbcomm.CommandText += " order by num DESC";
				Oledbadapter.SelectCommand = Oledbcomm;
				Oledbadapter.Fill( dt );
				Oledbcomm.Parameters.Clear( );

				// For the other type (atype=1), a row whose dashless moserial equals this
				// company's serial takes onames into monames, so the name shown is the other
				// party's. Example: moserial "123-45-67890" with a serial of "1234567890" matches.
				// sbill, onames and moserial are then removed, so this branch returns fewer
				// columns than the first.
				if( type == "매입" )
				{
					String my_serial = this.Db_load_admin_serial( )[ 0 ].Replace( "-", "" ).Trim( );
					foreach( DataRow dr in dt.Rows )
					{
						if( my_serial == dr[ "moserial" ].ToString( ).Replace( "-", "" ).Trim( ) )
						{
							dr[ "monames" ] = dr[ "onames" ];
						}
					}
					dt.Columns.Remove( "sbill" );
					dt.Columns.Remove( "onames" );
					dt.Columns.Remove( "moserial" );
				}
			}
			catch( Exception ex )
			{
				exception( ex.ToString( ) );
			}
			finally
			{
				Oledbcomm.Parameters.Clear( );
			}
			return dt;
		}

		/// <summary>
		/// Groups BuySell rows with atype=2 and tax_out=0 in the date range by office. It returns
		/// the row count (sum1), the summed supply price, the summed amount price and their total.
		/// The INNER JOIN leaves out offices with no such rows. The parameters are added in the
		/// same order as their placeholders in sQry.
		/// </summary>
		public DataTable new_tax_notpublish_list( string s_date, string e_date, string o_num )
		{
			string sQry = "";
			dt = new DataTable( "list" );
			try
			{
				Oledbcomm.Parameters.Clear( );
				sQry += "SELECT O.num,ocode,onames,oname,oserial,sum1,s_price,t_price,a_price  ";
				sQry += "FROM Office AS O INNER JOIN (SELECT o_num,SUM(IIF(atype=2,1,0)) AS sum1, sum(supply_price) AS s_price, sum(amount_price) AS t_price,sum(supply_price+amount_price) AS a_price FROM BuySell AS bs ";
				sQry += "WHERE atype=2 AND tax_out=0 AND adate BETWEEN CDATE(?) AND CDATE(?) ";
				Oledbcomm.Parameters.AddWithValue( "?", s_date ?? "" );
				Oledbcomm.Parameters.AddWithValue( "?", e_date ?? "" );
				if( o_num != "" ) {
					sQry += " AND o_num=?";
					Oledbcomm.Parameters.AddWithValue( "?", o_num );
				}
				sQry += " GROUP BY o_num) AS bs ON(bs.o_num=O.num)";
				
				Oledbcomm.CommandText = sQry;

				Oledbadapter.SelectCommand = Oledbcomm;
				Oledbadapter.Fill( dt );
			}
			catch( Exception ex )
			{
				exception( ex.ToString( ) );
			}
			finally
			{
				Oledbcomm.Parameters.Clear( );
			}
			return dt;
		}

		/// <summary>
		/// Returns the slip number of the Tax row for a BuySell number, built as year and month
		/// from t_date, a dash, and num padded to five digits. Example: num 42 in year YYYY and
		/// month MM gives "YYYYMM-00042". PadLeft never shortens, so 123456 keeps six digits. The
		/// result is "" when nothing matches, and the last row wins when several do.
		/// </summary>
		public string tax_check( string b_num )
		{
			string tax_num = "";
			try
			{
				Oledbcomm.Parameters.Clear( );
				Oledbcomm.CommandText = "select t_date,num from Tax where b_num=?";
				Oledbcomm.Parameters.AddWithValue( "?", b_num ?? "" );
				Oledbreader = Oledbcomm.ExecuteReader( );
				while( Oledbreader.Read( ) )
				{
					try
					{
						if( Oledbreader[ 1 ] != null )
						{
							tax_num = Oledbreader.GetDateTime( 0 ).ToString( "u" ).Substring( 0, 4 ) + Oledbreader.GetDateTime( 0 ).ToString( "u" ).Substring( 5, 2 ) + "-" + Oledbreader[ 1 ].ToString( ).PadLeft( 5, '0' );
						}
					}
					catch( Exception ex )
					{
						exception( ex.ToString( ) );
					}
				}
				Oledbreader.Close( );
			}
			catch( Exception ex )
			{
				exception( ex.ToString( ) );
			}
			finally
			{
				Oledbcomm.Parameters.Clear( );
			}
			return tax_num;
		}

		/// <summary>
		/// Formats the same slip number as tax_check, but looks the Tax row up by its own num
		/// instead of b_num.
		/// </summary>
		public string tax_check2( string nums )
		{
			string tax_num = "";
			try
			{
				Oledbcomm.Parameters.Clear( );
				Oledbcomm.CommandText = "select t_date,num from Tax where num=?";
				Oledbcomm.Parameters.AddWithValue( "?", nums ?? "" );
				Oledbreader = Oledbcomm.ExecuteReader( );
				while( Oledbreader.Read( ) )
				{
					try
					{
						if( Oledbreader[ 1 ] != null )
						{
							tax_num = Oledbreader.GetDateTime( 0 ).ToString( "u" ).Substring( 0, 4 ) + Oledbreader.GetDateTime( 0 ).ToString( "u" ).Substring( 5, 2 ) + "-" + Oledbreader[ 1 ].ToString( ).PadLeft( 5, '0' );
						}
					}
					catch( Exception ex )
					{
						exception( ex.ToString( ) );
					}
				}
				Oledbreader.Close( );
			}
			catch( Exception ex )
			{
				exception( ex.ToString( ) );
			}
			finally
			{
				Oledbcomm.Parameters.Clear( );
			}
			return tax_num;
		}

		/// <summary>
		/// Expects at least eight entries: [1] d_type, [2] b_num, [3] o_num, [4] total_price, [5]
		/// amount_option, [6] amount, [7] t_date. [0] is never written. A shorter array throws
		/// inside the try and is only reported. b_num decides whether an insert or an update runs.
		/// </summary>
		public string tax_list_add( string[] data )
		{
			string tax_num = "";
			ArrayList nums;
			nums = new ArrayList( );
			try
			{
				tax_num = this.tax_check( data[ 2 ] );
				// sql is overwritten before use in both branches, so this dump of data never
				// reaches the database.
				string sql = "";
				for( int i = 0; i < data.Length; i++ )
				{
					sql = sql + "data[" + i + "]=" + data[ i ];
				}

				// A new slip is inserted, its autonumber is read with @@IDENTITY on the same
				// connection, and t_num is set to that number. In that case tax_num is a bare
				// number such as "57", not the dashed form.
				if( tax_num == "" )
				{
					sql = "insert into Tax(d_type,b_num,o_num,total_price,amount_option,amount,t_date) values(?,?,?,?,?,?,?)";
					Oledbcomm.Parameters.Clear( );
					Oledbcomm.CommandText = sql;
					for( int i = 1; i <= 7; i++ )
					{
						Oledbcomm.Parameters.AddWithValue( "?", data[ i ] ?? "" );
					}
					Oledbcomm.ExecuteNonQuery( );
					Oledbcomm.Parameters.Clear( );
					Oledbcomm.CommandText = "select @@IDENTITY";
					tax_num = Oledbcomm.ExecuteScalar( ).ToString( );
					Oledbcomm.CommandText = "update Tax set t_num=" + tax_num + " where num=" + tax_num;
					Oledbcomm.ExecuteNonQuery( );
				}
				else
				{
					sql = "update Tax set ";
					sql = sql + "o_num=?";
					sql = sql + ",total_price=?";
					sql = sql + ",amount_option=?";
					sql = sql + ",amount=?";
					sql = sql + ",t_date=?";
					// For an existing slip, the number after the last dash picks the row, so
					// "YYYYMM-00057" updates num 57. Only o_num, prices, amount option and date
					// change; d_type and b_num keep their stored values.
					sql = sql + " where num=" + this.ConvertInt64( tax_num.Split( '-' )[ tax_num.Split( '-' ).Length - 1 ] );
					Oledbcomm.Parameters.Clear( );
					Oledbcomm.CommandText = sql;
					for( int i = 3; i <= 7; i++ )
					{
						Oledbcomm.Parameters.AddWithValue( "?", data[ i ] ?? "" );
					}
					Oledbcomm.ExecuteNonQuery( );
					Oledbcomm.Parameters.Clear( );
				}
				nums.Add(data[2]);
				// Both forms of tax_num reduce to the Tax num here: the part after the dash, or
				// the whole bare identity. That num is passed to update_tax_out together with this
				// one b_num.
				if ( tax_num.Split( '-' ).Length > 1 )
				{
					update_tax_out( nums, this.ConvertInt64( tax_num.Split( '-' )[1] ) );
				}
				else
				{
					update_tax_out( nums, this.ConvertInt64( tax_num ) );
				}
			}
			catch (Exception ex)
			{
				exception(ex.ToString());
			}
			finally
			{
				Oledbcomm.Parameters.Clear( );
			}
			// Returns the dashed number for an existing slip, the bare identity for a new one, or
			// "" when tax_check found nothing and the insert then failed.
			return tax_num;
		}
	}
}
