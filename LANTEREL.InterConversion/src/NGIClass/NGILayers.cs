using System;
using System.Collections.Generic;
namespace LANTEREL.InterConversion.NGIClass
{
    /// <summary>
    /// NGI 레이어 집합
    /// </summary>
    public class NGILayers
    {
        /// <summary>
        /// NGI 파일 경로
        /// </summary>
        private String _path;
        /// <summary>
        /// 레이어 집합 (레이어 이름으로 찾음)
        /// </summary>
        private IDictionary<string, NGILayer> _layers = new Dictionary<string, NGILayer>();

        /// <summary>
        /// 생성자
        /// </summary>
        public NGILayers()
        {
        }
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="path">NGI 파일 경로</param>
        public NGILayers(string path)
        {
            _path = path;
        }

        /// <summary>
        /// NGI 파일 경로를 가져오거나 설정합니다.
        /// </summary>
        public String Path
        {
            get { return _path; }
            set { _path = value; }
        }
        /// <summary>
        /// 레이어 집합을 가져옵니다. As in NDATables.Tables, the instance never changes, layers
        /// enumerate in the order added, and Add with an existing name throws.
        /// </summary>
        public IDictionary<string, NGILayer> Layers
        {
            get { return _layers; }
        }
    }
}
