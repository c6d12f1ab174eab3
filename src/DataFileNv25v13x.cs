/*
 * Extends the chained checks so that versions 65530 to 65533 pass. Accepted lengths become 133916,
 * 133836, 103304 and 103268. Inversion of saved and loaded bytes comes from the 10x ancestor, and
 * a failed check is logged with this class's own fixed numbers.
 */
using System;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// NX100V1.30x用データファイルロードクラス
	/// </summary>
	public class DataFileNv25v13x : DataFileNv25v12x
	{
		/// <summary>処理バージョンチェック</summary>
		/// <param name="fileVersion">ファイルバージョン</param>
		/// <returns>処理結果</returns>
		protected override int CheckVerBin(UInt16 fileVersion)
		{
			// A version above 65533 or below 65530 falls through every level and returns 3028.
			return ((65530 == fileVersion) ||
			        (3000 == base.CheckVerBin(fileVersion))) ? 3000 : 3028;
		}

		/// <summary>ファイルサイズチェック</summary>
		/// <param name="len">処理サイズ</param>
		/// <returns>処理結果</returns>
		protected override int CheckSizeBin(int len)
		{
			// A length mismatch at every level returns 3026; the first match short-circuits the
			// rest.
			return ((133916 == len) ||
			        (3000 == base.CheckSizeBin(len))) ? 3000 : 3026;
		}
		
		/// <summary>部品 Setupファイルのチェック</summary>
		/// <param name="pFileBuf">ファイル内容取り込みバッファ</param>
		/// <param name="dwFileLen">ファイルバッファサイズ</param>
		/// <returns>処理結果</returns>
		protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
		{
			// The version comes from offset 4 via Endian, and size is checked only if the version
			// passes.
			int verRet = CheckVerBin(Endian(*(UInt16*)(pFileBuf+4)));
			int sizeRet;

			if (3000 != verRet) {
				AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}",
				                           275, Endian(*(UInt16*)(pFileBuf+4))));
				return verRet;
			}
			sizeRet = CheckSizeBin(dwFileLen);
			if (3000 != sizeRet) {
				// Logs the fixed number 283 on a size failure.
				AppLog.Write("Size Error!:" + 283);
				return sizeRet;
			}

			return 3000;
		}

		/// <summary>ソフトウエアバージョンを返す。</summary>
		/// <returns>ソフトウエアバージョン</returns>
		protected override UInt32 GetSoftwareVersion()
		{
			// Matches the lowest, newest version in the accepted set.
			return 65530;
		}
	}
}
