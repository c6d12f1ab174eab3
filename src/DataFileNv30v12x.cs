/*
 * Adds version 65532 and length 133832 to the inherited sets. Versions 65532 to 65534 pass, as do
 * lengths 133832, 103300 and 103256. Version and length are matched separately, so any accepted
 * pair passes.
 */
using System;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// NX200V1.2x用データファイルロードクラス
	/// </summary>
	public class DataFileNv30v12x : DataFileNv30v11x
	{
		/// <summary>処理サイズチェック</summary>
		/// <param name="len">処理サイズ</param>
		/// <returns>処理結果</returns>
		protected override int CheckSizeBin(int len)
		{
			// Three lengths pass in total: 133832 here, then 103300 and 103256 through the parent.
			return ((133832 == len) ||
			        (3000 == base.CheckSizeBin(len))) ? 3000 : 3026;
		}

		/// <summary>処理バージョンチェック</summary>
		/// <param name="fileVersion">ファイルバージョン</param>
		/// <returns>処理結果</returns>
		protected override int CheckVerBin(UInt16 fileVersion)
		{
			// A version outside 65532 to 65534 falls through every level to 3028.
			return ((65532 == fileVersion) ||
			        (3000 == base.CheckVerBin(fileVersion))) ? 3000 : 3028;
		}

		/// <summary>部品 Setupファイルのチェック</summary>
		/// <param name="pFileBuf">ファイル内容取り込みバッファ</param>
		/// <param name="dwFileLen">ファイルバッファサイズ</param>
		/// <returns>処理結果</returns>
		protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
		{
			// The buffer must hold at least 6 bytes for the read at offset 4.
			int verRet = CheckVerBin(Endian(*(UInt16*)(pFileBuf+4)));
			int sizeRet;

			if (3000 != verRet) {
				// Logs the fixed number 774 with the version in hex.
				AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}",
				                           774, Endian(*(UInt16*)(pFileBuf+4))));
				return verRet;
			}
			sizeRet = CheckSizeBin(dwFileLen);
			if (3000 != sizeRet) {
				AppLog.Write("Size Error!:" + 782);
				return sizeRet;
			}
			return 3000;
		}

		/// <summary>ソフトウエアバージョンを返す。</summary>
		/// <returns>ソフトウエアバージョン</returns>
		protected override UInt32 GetSoftwareVersion()
		{
			// Matches the newest version CheckVerBin accepts.
			return 65532;
		}
	}
}
