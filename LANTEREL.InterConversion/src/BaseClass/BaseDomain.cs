using System.Collections.Generic;
using System.Text;

namespace LANTEREL.InterConversion.BaseClass
{
    /// <summary>
    /// NGI 기본 코드 목록 클래스
    /// (도메인이라고 표기하고 있어서 어색하긴 하지만)
    /// NGI에서 사용하는 기본 코드목록을 클래스화 한 것
    /// </summary>
    public class BaseDomain
    {
        private IDictionary<string, string> _CodeToNameDictionary = new Dictionary<string, string>();
        private IDictionary<string, string> _NameToCodeDictionary = new Dictionary<string, string>();

        public BaseDomain(IList<string> codeList, IList<string> nameList)
        {
            // The two lists are paired by index. A duplicate code or a duplicate name throws, and
            // nameList must be at least as long as codeList.
            for (int i = 0; i < codeList.Count; i++)
            {
                _CodeToNameDictionary.Add(codeList[i], nameList[i]);
                _NameToCodeDictionary.Add(nameList[i], codeList[i]);
            }
        }

        /// <summary>
        /// 이름에 해당되는 코드를 반환한다
        /// </summary>
        /// <param name="name">이름</param>
        /// <returns>코드 (코드가 없을 때는 string.Empty)</returns>
        public string GetCode(string name)
        {
            // An unknown name gives an empty string. A null name throws.
            string retVal = "";
            if (_NameToCodeDictionary.ContainsKey(name)) retVal = _NameToCodeDictionary[name];
            return retVal;
        }

        /// <summary>
        /// 코드에 해당되는 이름을 반환한다
        /// </summary>
        /// <param name="code">코드</param>
        /// <returns>이름 (이름이 없을 때는 string.Empty)</returns>
        public string GetName(string code)
        {
            string retVal = "";
            if (_CodeToNameDictionary.ContainsKey(code)) retVal = _CodeToNameDictionary[code];
            return retVal;
        }

        /// <summary>
        /// 코드목록에 포함된 코드 중 제일 긴 것의 바이트길이
        /// </summary>
        public int MaxCodeLength
        {
            get
            {
                int maxLength = 0;
                foreach (string code in _CodeToNameDictionary.Keys)
                {
                    // Length is measured in bytes of the system default encoding, so multibyte
                    // characters count as more than one; an empty list gives 0.
                    int length = Encoding.Default.GetByteCount(code);
                    if (length > maxLength)
                        maxLength = length;
                }
                return maxLength;
            }
        }

        /// <summary>
        /// 코드목록에 포함된 항목 중 제일 긴 것의 바이트길이
        /// </summary>
        public int MaxNameLength
        {
            get
            {
                int maxLength = 0;
                foreach (string name in _NameToCodeDictionary.Keys)
                {
                    int length = Encoding.Default.GetByteCount(name);
                    if (length > maxLength)
                        maxLength = length;
                }
                return maxLength;
            }
        }
    }
}
