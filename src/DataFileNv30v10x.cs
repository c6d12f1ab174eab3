/*
 * Validates another setup-file layout, deriving directly from the base class rather than from the
 * other chain. It accepts only version 65534 and length 103256. No inversion override appears
 * here, so save and load bytes pass through as the base class handles them.
 */
using System;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// NX200V1.00～用データファイルロードクラス
	/// </summary>
	public class DataFileNv30v10x : DataFileNv300
	{
		/// <summary>ファイルサイズチェック</summary>
		/// <param name="len">処理サイズ</param>
		/// <returns>処理結果</returns>
		protected override int CheckSizeBin(int len)
		{
			// Only 103256 bytes passes; anything else gives 3026.
			return ((103256 == len) ? 3000 : 3026);
		}

		/// <summary>処理バージョンチェック</summary>
		/// <param name="fileVersion">ファイルバージョン</param>
		/// <returns>処理結果</returns>
		protected override int CheckVerBin(UInt16 fileVersion)
		{
			// Only 65534 passes; anything else gives 3028.
			return ((65534 == fileVersion) ? 3000 : 3028);
		}

		/// <summary>部品 Setupファイルのチェック</summary>
		/// <param name="pFileBuf">ファイル内容取り込みバッファ</param>
		/// <param name="dwFileLen">ファイルバッファサイズ</param>
		/// <returns>処理結果</returns>
		protected override unsafe int ValidSetupFileBin(byte* pFileBuf,int dwFileLen)
		{
			// Needs at least 6 bytes, since the version is read at offset 4 through Endian.
			int verRet = CheckVerBin(Endian(*(UInt16*)(pFileBuf+4)));
			int sizeRet;

			if (3000 != verRet) {
				// Logs the fixed number 131 with the version in hex, e.g. 65534 as 0xFFFE.
				AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}",
				                           131, Endian(*(UInt16*)(pFileBuf+4))));
				return verRet;
			}
			sizeRet = CheckSizeBin(dwFileLen);
			if (3000 != sizeRet) {
				// Logs the fixed number 139 on a size failure.
				AppLog.Write("Size Error!:" + 139);
				return sizeRet;
			}

			return 3000;
		}

		/// <summary>ソフトウエアバージョンを返す。</summary>
		/// <returns>ソフトウエアバージョン</returns>
		protected override UInt32 GetSoftwareVersion()
		{
			return 65534;
		}
	}
}
