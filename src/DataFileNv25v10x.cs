/*
 * Checks and handles one binary setup-file layout. Bytes are bit-inverted in place before the
 * buffer goes to the base write and read routines. The 16-bit version at offset 4 and the total
 * length must each match one accepted value. Subclasses widen these sets by chaining to the checks
 * here.
 */
using System;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// NX100V1.0x用データファイルロードクラス
	/// </summary>
	public class DataFileNv25v10x : DataFileNv300
	{
		/// <summary>処理バージョンチェック</summary>
		/// <param name="fileVersion">ファイルバージョン</param>
		/// <returns>処理結果</returns>
		protected override int CheckVerBin(UInt16 fileVersion)
		{
			// Only 65533 passes. Any other value gives 3028, which ValidSetupFileBin returns
			// unchanged.
			return (65533 == fileVersion) ? 3000 : 3028;
		}

		/// <summary>ファイルサイズチェック</summary>
		/// <param name="len">処理サイズ</param>
		/// <returns>処理結果</returns>
		protected override int CheckSizeBin(int len)
		{
			// The length must be exactly 103268 bytes; anything else gives 3026.
			return (103268 == len) ? 3000 : 3026;
		}

		/// <summary>
		/// バイナリーファイルセーブ
		/// </summary>
		/// <param name="binFileName">バイナリーファイル名</param>
		/// <param name="buf">書き込み先</param>
		/// <param name="bufLen">書き込みサイズ</param>
		/// <returns>処理結果</returns>
		protected override unsafe int WriteBinary(string binFileName, byte* buf, int bufLen)
		{
			int i;
			// The caller's buffer is inverted in place and stays inverted after the call, e.g.
			// 0x3C becomes 0xC3. The guard skips the do-while for a zero or negative length, which
			// would otherwise still touch the first byte.
			if (0 < bufLen)
			{
				i = 0;
				// １バイトずつ取り扱い
				do
				{
					// ビットを反転させながら
					*(buf + i) = (byte)(~(*(buf + i)));
					i++;
				} while (i < bufLen);
			}

			return base.WriteBinary(binFileName, buf, bufLen);
		}

		/// <summary>
		/// バイナリーファイルロード
		/// </summary>
		/// <param name="buf">読み込み内容</param>
		/// <param name="bufLen">読み込みサイズ</param>
		/// <returns>処理結果</returns>
		protected override unsafe int ReadBinary(byte* buf, int bufLen)
		{
			// １バイトずつビットを反転させて戻す
			for (int i = 0; i < bufLen; i++)
			{
				*(buf + i) = (byte)(~(*(buf + i)));
			}
			// Inversion undoes itself, so bytes saved by WriteBinary are restored before the base
			// class receives them.
			return base.ReadBinary(buf, bufLen);
		}

		/// <summary>部品 Setupファイルのチェック</summary>
		/// <param name="pFileBuf">ファイル内容取り込みバッファ</param>
		/// <param name="dwFileLen">ファイルバッファサイズ</param>
		/// <returns>処理結果</returns>
		protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen )
		{
			// Reads the 16-bit version at byte offset 4 through Endian, so the buffer needs at
			// least 6 bytes. The version is checked before the size, and the first failing code is
			// returned.
			int verRet = CheckVerBin(Endian(*(UInt16*)(pFileBuf+4)));
			int sizeRet;
			
			if (3000 != verRet) {
				// Logs the fixed number 176 and the version in hex, e.g. 65533 prints as 0xFFFD.
				AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 
				                           176, Endian(*(UInt16*)(pFileBuf+4))));
				return verRet;
			}
			sizeRet = CheckSizeBin(dwFileLen);
			if (3000 != sizeRet) {
				AppLog.Write("Size Error!:" + 184);
				return sizeRet;
			}

			return 3000;
		}

		/// <summary>ソフトウエアバージョンを返す。</summary>
		/// <returns>ソフトウエアバージョン</returns>
		protected override UInt32 GetSoftwareVersion()
		{
			// Equals the only version CheckVerBin accepts in this class.
			return 65533;
		}
	}
}
