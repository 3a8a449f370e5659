// Stand-in for the certificate signer ActiveX control (CROSSCERTLib, AXCROSSCERTLib). There is no
// certificate here: it signs nothing. The settings it is given are kept and accepted (0), no
// certificate can be chosen (GetUserDn gives ""), and what needs a certificate fails: no
// identification number, no valid certificate, no signature. DBBILL_webcash then reports that
// the certificate choice was cancelled, and sends nothing.
namespace CROSSCERTLib { }

namespace AXCROSSCERTLib
{
	/// <summary>The signer's interface, with the members that DBBILL_webcash calls. 0 is success.</summary>
	public interface AxCrossCert
	{
		int SetCommonInfoFromVal(string caIp, int caPort, string ldapIp, int ldapPort, string crlIp, int crlPort, string rootDn, string option, string certPolicyIds);
		int SetPKCSInform(int a, int b, int c, int d, int e, int f, int g, int h, string algorithm);
		string GetUserDn();
		string GetRFromKey(string userDn, string password);
		int ValidCert_VID(string userDn, string r, string idn);
		string MakeTaxXMLDSIG(string userDn, string password, string xml, int option);
	}

	public class AxCrossCertClass : AxCrossCert
	{
		/// <summary>What SetCommonInfoFromVal and SetPKCSInform were given, kept as given.</summary>
		public object[] CommonInfo;
		public object[] PKCSInform;

		public int SetCommonInfoFromVal(string caIp, int caPort, string ldapIp, int ldapPort, string crlIp, int crlPort, string rootDn, string option, string certPolicyIds)
		{
			CommonInfo = new object[] { caIp, caPort, ldapIp, ldapPort, crlIp, crlPort, rootDn, option, certPolicyIds };
			return 0;
		}

		public int SetPKCSInform(int a, int b, int c, int d, int e, int f, int g, int h, string algorithm)
		{
			PKCSInform = new object[] { a, b, c, d, e, f, g, h, algorithm };
			return 0;
		}

		/// <summary>The chosen certificate's DN: there is none to choose.</summary>
		public string GetUserDn() { return ""; }

		public string GetRFromKey(string userDn, string password) { return ""; }

		/// <summary>Nonzero: no certificate matches the number.</summary>
		public int ValidCert_VID(string userDn, string r, string idn) { return -1; }

		/// <summary>The signature: none is made.</summary>
		public string MakeTaxXMLDSIG(string userDn, string password, string xml, int option) { return ""; }
	}
}
