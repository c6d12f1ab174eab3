using System;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// NX100・NX200用データファイルロード基本クラス
	/// </summary>
	public abstract class DataFileNv300 : DataFileCtrl
	{
		/// <summary>ソフトウエアバージョンを返す。</summary>
		/// <returns>ソフトウエアバージョン</returns>
		protected abstract UInt32 GetSoftwareVersion();
	}
}
