/*
 * Checks the application's license and collects host details. The license key and serial prefix
 * are stored as the "keys" and "count" values under one HKCU registry key. check_version reads
 * them and classifies the license through prefix tables, EASYSERIAL and a SHA-1 derived key,
 * recording error codes in the system property. server_check runs a TCP handshake with
 * DBCONN.server and uses the RC4 routine zion to decrypt its stored challenge. Helpers convert to
 * and from base 36, hash strings to digit text and report host, network, OS and .NET details, and
 * most caught failures are appended to err.log through exception.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Management;
using System.Collections;
using System.Data;

namespace selvalin
{
	#region [시스템 체크]

	public class SYSCHECK
	{

		private string sys;
		/// <summary>
		/// Subkey under HKEY_CURRENT_USER shared by regi_insert, regi_value and check_version.
		/// </summary>
		string regist="SOFTWARE\\NewSollerexBarcode";
		/// <summary>
		/// Stays empty unless reassigned; server_check passes it to show_seed.
		/// </summary>
		string sys_s5 = "";
		public string system 
		{
			get { return sys;} 
		}

		public string system_s5
		{
			get { return sys_s5; }
		}

		public int ins=0;

		/// <summary>
		/// Hashes the text with SHA-1 and joins each digest byte's decimal form (for example, bytes
		/// 7 and 200 give "7200"), keeping at most 40 characters. Null or empty input gives "".
		/// </summary>
		public string S5(string da) 
		{
			string S5 = "";
			try
			{
				if(da==null)
				{
					return "";
				}

				if(da=="")
				{
					return "";

				}

				byte[]byData = System.Text.Encoding.Default.GetBytes(da);
				System.Security.Cryptography.SHA1 sha1 = new  System.Security.Cryptography.SHA1Managed();
				byData = sha1.ComputeHash(byData);
			
				foreach(byte sh in byData)
				{
					S5 += sh.ToString();
				}
				if(S5.Length>40)
				{
					return S5.Substring(0,40);
				}
				return S5;
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
			}
			return S5;
		}

		public SYSCHECK()
		{
			sys_s5 = "";
		}

		public string check_system()
		{

			string sep = "";
			return sep;
		}
		
		/// <summary>
		/// Returns three strings: the host name, every resolved IP address with a leading "|" each,
		/// and all adapter MAC addresses joined with no separator.
		/// </summary>
		public string[] MacAddress()
		{
			string[] ipconfig=new string[]{"","",""};
			ipconfig[0] = System.Net.Dns.GetHostName();
			System.Net.IPHostEntry iphostEntry = System.Net.Dns.GetHostByName(ipconfig[0]);
			System.Net.IPAddress[] iparr = iphostEntry.AddressList;
				
			for (int i = 0; i < iparr.Length; i++)
			{
				ipconfig[1] += "|"+ iparr[i].ToString();
			}

			// If the WMI query throws partway through, the error is logged and the MACs gathered
			// so far are returned.
			try
			{

				ManagementObjectSearcher mList;
				ManagementObjectCollection mCollect;
				mList = new System.Management.ManagementObjectSearcher("SELECT MACAddress FROM Win32_NetworkAdapter");
				mCollect = mList.Get();
				
				foreach (ManagementObject mo in mCollect)
				{
					ipconfig[2] += mo["MACAddress"].ToString();
				}
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
			}
			return ipconfig;
		}

		/// <summary>
		/// insert needs at least two elements: [0] is stored as "keys" and [1] as "count". Any
		/// failure is logged and gives false.
		/// </summary>
		public bool regi_insert(string[] insert) 
		{
			try
			{
				RegistryKey HKCU  = Registry.CurrentUser;
										
				HKCU = HKCU.CreateSubKey(regist);

				HKCU.SetValue("keys",insert[0]);
				HKCU.SetValue("count",insert[1]);
				return true;
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
			}
			return false;
		}


		/// <summary>
		/// Returns ["",""] when the key has no values; any other failure is swallowed, keeping
		/// whatever was read before it.
		/// </summary>
		public string[] regi_value() 
		{


			string[] rgvalue = new string[]{"",""};

			try
			{
				RegistryKey HKCU  = Registry.CurrentUser;								
				HKCU = HKCU.CreateSubKey(regist);

				if(HKCU == null || HKCU.ValueCount == 0 ) 
				{
					return rgvalue; 
				}

				rgvalue[0]=HKCU.GetValue("keys").ToString();
				rgvalue[1]=HKCU.GetValue("count").ToString();
			}
			catch
			{

			}
			return rgvalue;
		}

		private string regi_search() 
		{
			return "";
		}



		public bool server_check() 
		{


			// Encrypted challenge bytes, decrypted by zion_runner and compared with the server's
			// greeting.
			string key = "195 155 195 163 195 152 9 195 145";
			string so_1 = regi_search();
			string sep,seps;
			sep=seps="";

			if(so_1.Length<20)
			{
				return false;
			}

			sep = show_seed(system_s5);
			// The stored string splits into a 20-character part sent to the server and a trimmed
			// remainder that the server's reply must match.
			seps = so_1.Substring(0,20);

			string so_2 = so_1.Substring(20).Trim();

			try
			{
				Socket s=new   Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);

				IPAddress   ip=IPAddress.Parse(DBCONN.server);
				// Port 65510 on the address from DBCONN.server, which must be a literal IP since
				// it is parsed, not resolved.
				IPEndPoint  ipe=new   IPEndPoint(ip,65510);

				try
				{

					s.Connect(ipe); 
					byte[]  b=new  byte [12];   
					int   recCount=s.Receive(b,12,SocketFlags.None);   
					string   recStr=new   String(Encoding.UTF8.GetChars(b,0,recCount)); 

					// The greeting must hold at least 9 characters; characters 4 to 8 must equal
					// the decrypted challenge.
					if(recStr.Substring(4,5) == zion_runner(key))
					{
						char[] tsp = (new string(new char[]{(char)0,(char)0,(char)1,(char)0}) + sep + seps).ToCharArray();
						// The frame starts with four control characters; the first is then
						// overwritten with the frame's total character count.
						tsp[0]=(char)tsp.Length;

						byte[] buffer = Encoding.UTF8.GetBytes(tsp);					
						s.Send(buffer,0,buffer.Length,SocketFlags.None);   

						byte[]  kb=new  byte [20];
						recCount=s.Receive(kb,20,SocketFlags.None);   				

						s.Shutdown(SocketShutdown.Both);     
						s.Close();
     
						string so4 = "";
						char[] ch = Encoding.UTF8.GetChars(kb);
						// Only digit characters of the reply are kept, so padding and separators
						// are ignored before the comparison with the stored remainder.
						for(int i=0;i<ch.Length;i++)
						{
							if(Char.IsNumber(ch[i]))
							{
								so4 += ch[i].ToString();
							}
						}
						if(so4 == so_2)
						{
							return true;
						}


					}
				}
				catch
				{

					// On any socket or parsing error the result falls back to whether a stored
					// value exists.
					if(s.Connected)
					{
						s.Close();
					}
					if(regi_search() != "")
					{
						return true;
					}
					else
					{
						return false;
					}
				}
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
			}
			return false;
		}

		/// <summary>
		/// RC4: fills the state with 0..255, repeats the key to 256 entries, shuffles, then XORs
		/// each input character with one keystream byte. Applying it twice with the same key
		/// restores the input.
		/// </summary>
		public char[] zion(char[] inp)
		{


			long len = inp.LongLength;
    
			//encrypt Key
    
			char[] s = new char[257];
			char[] k = new char[257];
    
			long i,j,t,n;
			char[] di = "RC4_KEY_PLACEHOLDER".ToCharArray();
			long l = di.LongLength;

			char temp = '\0';
			char cb = '\0';

			for(i=0; i<256; i++)
			{
				s[i]=(char)i;
			}
    
			j=0;
			for(i=0; i<256; i++)
			{
				if(j==l)
				{
					j=0;
				}
				k[i]=di[j++];
			}
    

			j=0;
			for(i=0; i<256; i++)
			{
				j = (j + s[i] + k[i]) % 256;
				temp = s[i]; 
				s[i] = s[j];
				s[j]=temp;
			}


			i=j=0;

			//암호화 부분
			char[] outp = new char[inp.Length];
    
			for(n=0; n<len; n++)
			{
				i=(i+1) % 256;
				j = (j + s[i]) % 256;
				temp = s[i]; 
				s[i] = s[j];
				s[j]=temp;
				t=(s[i] + s[j]) % 256;
				cb = s[t];
				outp[n] = (char)((int)inp[n] ^ (int)cb);
			}
    
    
			return outp;
		}

		public string zion_runner(string str) 
		{



			string[] tt;
			byte[] buf;
			long j;
			char[] result;
			string values;

			try
			{
				// Expects space-separated decimal bytes; any non-numeric or out-of-range token
				// makes this return "" after logging.
				tt = str.Split(new char[]{' '});
				buf = new byte[tt.LongLength];

				for (j=0;j<tt.LongLength;j++)
				{
					buf[j] = Convert.ToByte(tt[j].Trim());
				}
				result = zion(Encoding.UTF8.GetChars(buf)) ;    
				values = new string(result);        
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
				return "";
			}



			return values;
		}

	
		/// <summary>
		/// Encrypts the text, UTF-8 encodes the result and writes each byte in decimal,
		/// space-separated; characters at or above 128 become several numbers.
		/// </summary>
		public string zion_runner2(string str)
		{

			byte[] buf = Encoding.UTF8.GetBytes(zion(str.ToCharArray()));
			string values = "";

			for(long i=0;i<buf.LongLength;i++)
			{
				values +=buf[i].ToString() + " ";
			}
			return values.Trim() ;        

		}

		/// <summary>
		/// Digits shift by 10 and other characters by 55, so '5' (53) becomes 63.
		/// </summary>
		private char convert(char aa) 
		{
			int bb = Convert.ToInt32(aa);

			if(!Char.IsNumber(aa))
			{
				bb +=55;
			}
			else
			{
				bb +=10;
			}

			return (char)bb;
		}

		/// <summary>
		/// Maps one base-36 digit to a character: 0 to 9 stay numeric, 10 becomes 'A' and 35
		/// becomes 'Z'.
		/// </summary>
		private string co(long aaa) 
		{

			if(aaa>9)
			{
				return ((char)(aaa+55)).ToString();
			}
			else
			{
				return aaa.ToString();
			}
		}

		/// <summary>
		/// Reads a base-36 string with uppercase letters, so "1Z" is 1*36 + 35 = 71. Any exception
		/// returns 0.
		/// </summary>
		public long co2(string aaa) 
		{

			int ii = aaa.Length;
			int i_i =0;
			long q_i = 0;

			try
			{
				for(int i=0;i<aaa.Length;i++)
				{
					i_i = 0;
					ii--;
					if(Char.IsNumber(aaa,i))
					{
						i_i = Convert.ToInt32(aaa[i].ToString());
					}
					else
					{
						i_i = (int)(aaa[i]) - 55;
					}
					int aa = 1;

					if(ii!=0)
					{
						aa = 1;
						for(int kkk=0;kkk<ii;kkk++)
						{
							aa *= 36;
						}
					}
					q_i += i_i * aa;
				}
				return q_i;
			}
			catch
			{
				return 0;
			}
		}



		/// <summary>
		/// Converts a decimal string to base 36 by collecting remainders and then reversing them,
		/// so "71" gives 'Z' then '1', read as "1Z".
		/// </summary>
		public string con_36(string aaa) 
		{

			string ssv = "";
			long ss = ConvertInt64(aaa);

			ArrayList al = new ArrayList();
			try
			{
				while(ss>36)
				{
					al.Add(co(ss%36));
					ss = ss/36;
				}
				al.Add(co(ss));

				for(int i = al.Count-1;i>-1;i--)
				{
					ssv += al[i].ToString();
				}
			}
			catch(Exception ex)
			{	
				exception(ex.ToString());
			}


			return ssv;
		}

		/// <summary>
		/// Picks every second character, starting at index 1 if the first character's digit is even
		/// and at index 0 otherwise; "3a1b" gives "31". The first character must be a digit.
		/// </summary>
		private string  show_seed(string aaa) 
		{
			int ii =0;
			char[] rr = new char[aaa.Length/2];


			if(Convert.ToInt32(aaa.Substring(0,1))%2==0)
			{
				for(int i=1;i<aaa.Length;i+=2)
				{
					rr[ii] = aaa[i];
					ii++;
				}
			}
			else
			{
				for(int i=0;i<aaa.Length;i+=2)
				{
					rr[ii] = aaa[i];
					ii++;
				}
			}
			return new String(rr);
		}

		/// <summary>
		/// Rejects keys starting with any of four blocked prefixes, then accepts only a key equal
		/// to Make_key(count). key must have at least 7 characters.
		/// </summary>
		public bool check_true(string count, string key) 
		{
			if(key.Substring(0,7)==Make_header2(3)||key.Substring(0,7)==Make_header2(4)||key.Substring(0,7)==Make_header2(5)||key.Substring(0,7)==Make_header2_old(1))
			{
				return false;
			}

			if(key == Make_key(count))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Hashes count with SHA-1, takes the first 40 digits of the decimal digest, and turns each
		/// two-digit pair divided by 3 into one character: "57" gives 19, that is 'J'. The 20
		/// characters form five dash-separated groups of four.
		/// </summary>
		private string Make_key(string aaa) 
		{
			byte[] teyData;
			string kksj,sj;
			kksj = sj = "";
				
			teyData = Encoding.UTF8.GetBytes(aaa);
			SHA1 sha1 = new  SHA1Managed();
			teyData = sha1.ComputeHash(teyData);
				
			foreach(byte sh in teyData)
			{
				kksj += sh.ToString();
			}

			kksj = kksj.Substring(0,40);
				
			int kksj2 = 0;
			sj = "";
				
			for(int i=0;i<20;i++)
			{
				kksj2 = 0;
				kksj2 = Convert.ToInt32(kksj.Substring(i*2,2))/3;
						
				if(i !=0 && i%4==0)
				{
					sj = sj + "-";
				}
						
				if(kksj2>9)
				{
					sj = sj + Convert.ToChar(kksj2+55);
				}
				else
				{
					sj = sj + kksj2;
				}
			}
			return sj;
		}


		/// <summary>
		/// Maps an index to a 7-character serial prefix; unknown indexes give the last prefix.
		/// </summary>
		private string Make_header2(int count)
		{
			int d = count; 
			switch(d)
			{
				case 0:return "IBS210-";
				case 1:return "IBN230-";
				case 2:return "IBN250-";
				case 3:return "IBSC1D-";
				case 4:return "IBNC3D-";
				case 5:return "IBNC5D-";
				case 6:return "IBSL10-";
				default:return "IBSC5D-";
			}
		}

		private string Make_header2_old(int count)
		{
			int d = count; 
			switch(d)
			{
				case 0:return "IBS210-";
				case 1:return "IBSBCD-";
				case 2:return "IBSLTE-";
				default:return "IBSC5D-";
			}
		}

		/// <summary>
		/// Has no catch, so if the PROBE subkey is missing the exception from DeleteSubKey reaches
		/// the caller.
		/// </summary>
		public bool check() 
		{
			bool aaa;
			RegistryKey HKCU  = Registry.CurrentUser;
			HKCU = HKCU.CreateSubKey("SOFTWARE");
			HKCU.DeleteSubKey("PROBE");
			{
				aaa = true;
			}
			return aaa;
		}
		//0 - 데모 1 - 사이트라이선스 2 - 개인 -1 라이선스 불량 -2 잘못된 라이선스
		public int check_version() 
		{

			int aa=0;
			string key, count;
			key = count = "";
						
			try
			{
				RegistryKey HKCU  = Registry.CurrentUser;								
				HKCU = HKCU.CreateSubKey(regist);

				if(HKCU == null || HKCU.ValueCount == 0 ) 
				{
					return 0; 
				}

				// Returns -1 or -2 for two specific key strings; the -1 branch rewrites the key to
				// the -2 string, so the next call returns -2.
				key=HKCU.GetValue("keys").ToString();

				count=HKCU.GetValue("count").ToString();

				if(key == "www.legacy-vendor.example")
				{
					HKCU.SetValue("keys", "www.vendor.example");
					sys = "-1";
					return -1;
				}
				else if(key == "www.vendor.example")
				{
					sys = "-2";
					return -2;
				}
				else if(count.Substring(0,7) == Make_header2_old(0) || count.Substring(0,7) == Make_header2_old(2))
				{
					return 0;
				}

				EASYSERIAL es = new EASYSERIAL();
				// Any nonzero result from EASYSERIAL is returned as is; a count shorter than 7
				// characters throws, is logged, and yields 0.
				aa = es.check_serial(key,count);
				if(aa != 0)
				{
					return aa;
				}
				else  if(count.Substring(0,7) == Make_header2(0) || count.Substring(0,7) == Make_header2(1) || count.Substring(0,7) == Make_header2(2) || count.Substring(0,7) == Make_header2(6))
				{
					return 0;
				}
				else if(Make_key(count) == key)
				{
					// With a valid key, an 'S' or 's' as the third serial character selects
					// license type 1, and any other character selects type 2.
					if(count.Substring(2,1) =="S" || count.Substring(2,1) =="s")
					{
						return 1;
					}
					else
					{
						return 2;
					}
				}
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
			}
			return 0;
		}

		/// <summary>
		/// Falls back to parsing as a double, which rounds to the nearest integer, ties to even:
		/// "12.5" gives 12 and "12.6" gives 13.
		/// </summary>
		public long ConvertInt64(string aaa) 
		{
			if(aaa =="")
			{
				return 0;
			}
			try 
			{
				return Convert.ToInt64(aaa);
			}
			catch
			{
				return Convert.ToInt64(Convert.ToDouble(aaa));
			}
		}

		public long ConvertInt64(double aaa) 
		{
			try 
			{
				return Convert.ToInt64(aaa);
			}
			catch
			{
			}
			return 0;
		}

		/// <summary>
		/// A null or non-numeric value returns 0.
		/// </summary>
		public long ConvertInt64(object aaa) 
		{
			try 
			{
				return Convert.ToInt64( aaa.ToString());
			}
			catch
			{
			}
			return 0;
		}
		/// <summary>
		/// A missing key returns ""; a missing value fails on ToString, is logged and also returns
		/// "".
		/// </summary>
		public string HKLM_GetString(string path, string key) 
		{
			try 
			{
				RegistryKey rk = Registry.LocalMachine.OpenSubKey(path);
				if (rk == null)
				{
					return "";
				}
				return rk.GetValue(key).ToString();
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
				return "";
			}
		}

		/// <summary>
		/// Produces "ProductName_Version_Release" when the v4 Full key exists, otherwise the Client
		/// version or "NONE". If the Release value cannot be parsed, the error is logged and the
		/// version is kept without the release.
		/// </summary>
		public string GetFrameWorkInformation()
		{
			string os = HKLM_GetString("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "ProductName");
			string fr = HKLM_GetString("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full", "Version");

			try
			{
				if(fr == "")
				{
					fr = HKLM_GetString("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4.0\\Client", "Version");
					if(fr == "")
					{
						fr = "NONE";	
					}
				}
				else
				{
					fr = fr + "_" + Convert.ToInt32(HKLM_GetString("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full","Release").ToString(),10);
				}
			}
			catch(Exception ex)
			{
				exception(ex.ToString());
			}

			return os+"_"+fr;
		}

		/// <summary>
		/// Loads err.log as XML, adds a timestamped row to the "log" table and rewrites the whole
		/// file; any failure is ignored.
		/// </summary>
		void exception(string ee)
		{
			try
			{
				System.Data.DataSet ds = new System.Data.DataSet();
				if (new FileInfo(Application.StartupPath + @"\err.log").Exists)
				{
					ds.ReadXml(Application.StartupPath + @"\err.log");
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
				dr["list"] = DateTime.Now.ToString() + "\n" + ee;
				ds.Tables["log"].Rows.Add(dr);
				ds.WriteXml(Application.StartupPath + @"\err.log");
			}
			catch
			{
			}
		}
	}

	#endregion
}
