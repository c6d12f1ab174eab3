/*
 * Adds version 65530 and length 133920 to the inherited sets. Versions 65530 to 65534 pass, as do
 * lengths 133920, 133912, 133832, 103300 and 103256. Version and length are matched independently,
 * so any accepted version passes with any accepted length.
 */
using System;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// NX200V1.40x用データファイルロードクラス
	/// </summary>
	public class DataFileNv30v14x : DataFileNv30v13x
	{
		/// <summary>処理バージョンチェック</summary>
		/// <param name="fileVersion">ファイルバージョン</param>
		/// <returns>処理結果</returns>
		protected override int CheckVerBin(UInt16 fileVersion)
		{
			// A miss at every level gives 3028, e.g. 65529.
			return ((65530 == fileVersion) ||
			        (3000 == base.CheckVerBin(fileVersion))) ? 3000 : 3028;
		}

		/// <summary>ファイルサイズチェック</summary>
		/// <param name="len">処理サイズ</param>
		/// <returns>処理結果</returns>
		protected override int CheckSizeBin(int len)
		{
			// Five lengths pass in total through the parent chain.
			return ((133920 == len) ||
			        (3000 == base.CheckSizeBin(len))) ? 3000 : 3026;
		}
		
		/// <summary>部品 Setupファイルのチェック</summary>
		/// <param name="pFileBuf">ファイル内容取り込みバッファ</param>
		/// <param name="dwFileLen">ファイルバッファサイズ</param>
		/// <returns>処理結果</returns>
		protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
		{
			// The version read at offset 4 needs a buffer of at least 6 bytes.
			int verRet = CheckVerBin(Endian(*(UInt16*)(pFileBuf+4)));
			int sizeRet;

			if (3000 != verRet) {
				// Logs the fixed number 174 and the version in hex, e.g. 65530 as 0xFFFA.
				AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}",
				                           174, Endian(*(UInt16*)(pFileBuf+4))));
				return verRet;
			}
			sizeRet = CheckSizeBin(dwFileLen);
			if (3000 != sizeRet) {
				AppLog.Write("Size Error!:" + 182);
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
			return 65530;
		}
	}
}
