/*
 * Widens the accepted setup files by falling back to the inherited checks. Accepted versions are
 * 65532 and 65533, and accepted lengths are 103304 and 103268. Byte inversion on save and load is
 * inherited unchanged.
 */
using System;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// NX100V1.10.0～用データファイルロードクラス
	/// </summary>
	public class DataFileNv25v11x : DataFileNv25v10x
	{
		/// <summary>処理バージョンチェック</summary>
		/// <param name="fileVersion">ファイルバージョン</param>
		/// <returns>処理結果</returns>
		protected override int CheckVerBin(UInt16 fileVersion)
		{
			// For example, 65533 fails the first test but passes the parent's, so it still yields
			// 3000.
			return ((65532 == fileVersion) ||
			        (3000 == base.CheckVerBin(fileVersion))) ? 3000 : 3028;
		}

		/// <summary>ファイルサイズチェック</summary>
		/// <param name="len">処理サイズ</param>
		/// <returns>処理結果</returns>
		protected override int CheckSizeBin(int len)
		{
			// For example, 103268 is rejected by the first test but accepted by the parent, so the
			// result is 3000.
			return ((103304 == len) ||
			        (3000 == base.CheckSizeBin(len))) ? 3000 : 3026;
		}

		/// <summary>部品 Setupファイルのチェック</summary>
		/// <param name="pFileBuf">ファイル内容取り込みバッファ</param>
		/// <param name="dwFileLen">ファイルバッファサイズ</param>
		/// <returns>処理結果</returns>
		protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
		{
			// Uses the same order as the parent, version and then size, but logs the fixed numbers
			// 179 and 187.
			int verRet = CheckVerBin(Endian(*(UInt16*)(pFileBuf+4)));
			int sizeRet;
			
			if (3000 != verRet) {
				AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 
				                           179, Endian(*(UInt16*)(pFileBuf+4))));
				return verRet;
			}
			sizeRet = CheckSizeBin(dwFileLen);
			if (3000 != sizeRet) {
				AppLog.Write("Size Error!:" + 187);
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
			// Matches the newest version this class's CheckVerBin accepts.
			return 65532;
		}
	}
}
