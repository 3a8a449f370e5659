using System;

namespace selvalin
{
	/// <summary>
	/// 간편 시리얼 확인. SYSCHECK.check_version이 레지스트리의 키와 카운트를 넘긴다.
	/// 0이 아닌 값은 그대로 라이선스 종류가 되고(1 사이트, 2 개인, -1 불량, -2 잘못된 라이선스),
	/// 0이면 SYSCHECK의 다음 확인으로 넘어간다. 이 프로그램이 발급한 간편 시리얼은 없으므로
	/// 어떤 키도 여기서 유효해지지 않는다.
	/// </summary>
	public class EASYSERIAL
	{
		public int check_serial(string key, string count)
		{
			return 0;
		}
	}
}
