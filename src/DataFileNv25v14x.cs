/*
 * Adds version 65529 and length 133924 to the inherited sets. Versions 65529 to 65533 pass, as do
 * lengths 133924, 133916, 133836, 103304 and 103268. Byte inversion and the version-then-size
 * order are unchanged from the ancestors.
 */
using System;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// NX100V1.40x用データファイルロードクラス
	/// </summary>
	public class DataFileNv25v14x : DataFileNv25v13x
	{
		/// <summary>処理バージョンチェック</summary>
		/// <param name="fileVersion">ファイルバージョン</param>
		/// <returns>処理結果</returns>
		protected override int CheckVerBin(UInt16 fileVersion)
		{
			// For example, 65531 fails here and at 13x but passes at 12x, so 3000 comes back up
			// the chain.
			return ((65529 == fileVersion) ||
			        (3000 == base.CheckVerBin(fileVersion))) ? 3000 : 3028;
		}

		/// <summary>ファイルサイズチェック</summary>
		/// <param name="len">処理サイズ</param>
		/// <returns>処理結果</returns>
		protected override int CheckSizeBin(int len)
		{
			// Five lengths are accepted in total through the parent calls.
			return ((133924 == len) ||
			        (3000 == base.CheckSizeBin(len))) ? 3000 : 3026;
		}

		/// <summary>部品 Setupファイルのチェック</summary>
		/// <param name="pFileBuf">ファイル内容取り込みバッファ</param>
		/// <param name="dwFileLen">ファイルバッファサイズ</param>
		/// <returns>処理結果</returns>
		protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
		{
			// Reads the version from offset 4 through Endian, so the buffer needs at least 6
			// bytes.
			int verRet = CheckVerBin(Endian(*(UInt16*)(pFileBuf+4)));
			int sizeRet;

			if (3000 != verRet) {
				// Logs the fixed number 168 and the version in hex, e.g. 65529 as 0xFFF9.
				AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}",
				                           168, Endian(*(UInt16*)(pFileBuf+4))));
				return verRet;
			}
			sizeRet = CheckSizeBin(dwFileLen);
			if (3000 != sizeRet) {
				AppLog.Write("Size Error!:" + 176);
				return sizeRet;
			}

			return 3000;
		}

		/// <summary>ソフトウエアバージョンを返す。</summary>
		/// <returns>ソフトウエアバージョン</returns>
		protected override UInt32 GetSoftwareVersion()
		{
			// Matches the newest version accepted by CheckVerBin.
			return 65529;
		}
	}
}
