/*
 * Extends the inherited checks with one more version and length. Versions 65531 to 65533 pass, as
 * do lengths 133836, 103304 and 103268. Version and length are matched separately, so any accepted
 * version passes with any accepted length.
 */
using System;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// NX100V1.2x用データファイルロードクラス
	/// </summary>
	public class DataFileNv25v12x : DataFileNv25v11x
	{
		/// <summary>処理バージョンチェック</summary>
		/// <param name="fileVersion">ファイルバージョン</param>
		/// <returns>処理結果</returns>
		protected override int CheckVerBin(UInt16 fileVersion)
		{
			// Each override tests its own value and then defers to its parent, so adding a level
			// only appends one value.
			return ((65531 == fileVersion) ||
			        (3000 == base.CheckVerBin(fileVersion))) ? 3000 : 3028;
		}

		/// <summary>ファイルサイズチェック</summary>
		/// <param name="len">処理サイズ</param>
		/// <returns>処理結果</returns>
		protected override int CheckSizeBin(int len)
		{
			// 133836 is tried first, then the parent's 103304 and 103268.
			return ((133836 == len) ||
			        (3000 == base.CheckSizeBin(len))) ? 3000 : 3026;
		}

		/// <summary>部品 Setupファイルのチェック</summary>
		/// <param name="pFileBuf">ファイル内容取り込みバッファ</param>
		/// <param name="dwFileLen">ファイルバッファサイズ</param>
		/// <returns>処理結果</returns>
		protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
		{
			// The buffer must hold at least 6 bytes for the version read at offset 4.
			int verRet = CheckVerBin(Endian(*(UInt16*)(pFileBuf+4)));
			int sizeRet;

			if (3000 != verRet) {
				// Logs the fixed number 764 with the version in hex.
				AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}",
				                           764, Endian(*(UInt16*)(pFileBuf+4))));
				return verRet;
			}
			sizeRet = CheckSizeBin(dwFileLen);
			if (3000 != sizeRet) {
				AppLog.Write("Size Error!:" + 772);
				return sizeRet;
			}
			return 3000;
		}

		/// <summary>ソフトウエアバージョンを返す。</summary>
		/// <returns>ソフトウエアバージョン</returns>
		protected override UInt32 GetSoftwareVersion()
		{
			// Matches the newest version accepted by CheckVerBin.
			return 65531;
		}
	}
}
