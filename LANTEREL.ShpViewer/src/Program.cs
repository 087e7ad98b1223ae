using System;
using System.IO;
using System.Windows.Forms;

using log4net.Config;

namespace LANTEREL.ShpViewer
{
	static class Program
	{
		/// <summary>
		/// 응용 프로그램의 진입점. 실행 폴더의 log4net.config 로 로그를 설정한 뒤 메인 폼을 띄운다.
		/// </summary>
		[STAThread]
		static void Main()
		{
			XmlConfigurator.Configure ( new FileInfo ( Path.Combine ( AppDomain.CurrentDomain.BaseDirectory, "log4net.config" ) ) );
			Application.EnableVisualStyles ();
			Application.SetCompatibleTextRenderingDefault ( false );
			Application.Run ( new mainForm () );
		}
	}
}
