/*
 * Widens the parent's single accepted layout. Versions 65533 and 65534 pass, as do lengths 103300
 * and 103256. Each check tests its own value and then falls back to the parent's. Version is
 * checked before size, and a failure logs this class's fixed numbers.
 */
using System;
using Lorvolin.Bus.AdminConsole.AcDocument;
namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// NX200V1.10～用データファイルロードクラス
	/// </summary>
	public class DataFileNv30v11x : DataFileNv30v10x
	{
		/// <summary>処理サイズチェック</summary>
		/// <param name="len">処理サイズ</param>
		/// <returns>処理結果</returns>
		protected override int CheckSizeBin(int len)
		{
			// For example, 103256 fails here but passes in the parent, so the result is 3000.
			return ((103300 == len) ||
			        (3000 == base.CheckSizeBin(len))) ? 3000 : 3026;
		}

		/// <summary>処理バージョンチェック</summary>
		/// <param name="fileVersion">ファイルバージョン</param>
		/// <returns>処理結果</returns>
		protected override int CheckVerBin(UInt16 fileVersion)
		{
			// 65533 is tried first, then the parent's 65534.
			return ((65533 == fileVersion) ||
			        (3000 == base.CheckVerBin(fileVersion))) ? 3000 : 3028;
		}

		/// <summary>部品 Setupファイルのチェック</summary>
		/// <param name="pFileBuf">ファイル内容取り込みバッファ</param>
		/// <param name="dwFileLen">ファイルバッファサイズ</param>
		/// <returns>処理結果</returns>
		protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
		{
			// The version at offset 4 goes through the virtual CheckVerBin, so the chained rules
			// apply.
			int verRet = CheckVerBin(Endian(*(UInt16*)(pFileBuf+4)));
			int sizeRet;
			
			if (3000 != verRet) {
				// Logs the fixed number 219 with the version in hex.
				AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}",
				                           219, Endian(*(UInt16*)(pFileBuf+4))));
				return verRet;
			}
			sizeRet = CheckSizeBin(dwFileLen);
			if (3000 != sizeRet) {
				AppLog.Write("Size Error!:" + 227);
				return sizeRet;
			}
			return 3000;
		}
		/// <summary>
		/// ソフトウエアバージョンを返す。
		/// </summary>
		/// <returns>ソフトウエアバージョン</returns>
		protected override UInt32 GetSoftwareVersion()
		{
			// Matches the newest version CheckVerBin accepts here.
			return 65533;
		}
	}
}
