using System;
using System.IO;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// データファイルロード基本クラス
	/// </summary>
	public abstract class DataFileCtrl
	{
		/// <summary>設定ファイルを読み込みます</summary>
		/// <param name="fileName">ファイル名（パスを含む）</param>
		/// <param name="propRec">録画設定プロパティ情報</param>
		/// <returns>処理結果</returns>
		public int Load(string fileName, RecProperties propRec)
		{
			return LoadBin(fileName, propRec);
		}

		/// <summary>設定ファイルを書き出します</summary>
		/// <param name="propRec">録画設定プロパティ情報</param>
		/// <param name="fileName">ファイル名（パスを含む）</param>
		/// <returns>処理結果</returns>
		public int Save(RecProperties propRec, string fileName)
		{
			return SaveBin(propRec, fileName);
		}

		/// <summary>BIN形式の設定ファイルを読み込みます</summary>
		/// <param name="fileName">ファイル名（パスを含む）</param>
		/// <param name="propRec">録画設定プロパティ情報</param>
		/// <returns>処理結果</returns>
		protected virtual unsafe int LoadBin(string fileName, RecProperties propRec)
		{
			byte[] buf = File.ReadAllBytes(fileName);
			int ret;

			fixed (byte* pBuf = buf) {
				ret = ValidSetupFileBin(pBuf, buf.Length);
				if (3000 == ret) {
					ret = ReadBinary(pBuf, buf.Length);
				}
			}
			if (3000 == ret) {
				propRec.SetupData = buf;
			}
			return ret;
		}

		/// <summary>
		/// バイナリーファイルロード
		/// </summary>
		/// <param name="buf">読み込み内容</param>
		/// <param name="bufLen">読み込みサイズ</param>
		/// <returns>処理結果</returns>
		protected virtual unsafe int ReadBinary(byte* buf, int bufLen)
		{
			return 3000;
		}

		/// <summary>BIN形式の設定ファイルを書き出します</summary>
		/// <param name="propRec">録画設定プロパティ情報</param>
		/// <param name="fileName">ファイル名（パスを含む）</param>
		/// <returns>処理結果</returns>
		protected virtual unsafe int SaveBin(RecProperties propRec, string fileName)
		{
			byte[] buf = (byte[])propRec.SetupData.Clone();

			fixed (byte* pBuf = buf) {
				return WriteBinary(fileName, pBuf, buf.Length);
			}
		}

		/// <summary>
		/// バイナリーファイルセーブ
		/// </summary>
		/// <param name="binFileName">バイナリーファイル名</param>
		/// <param name="buf">書き込み内容</param>
		/// <param name="bufLen">書き込みサイズ</param>
		/// <returns>処理結果</returns>
		protected virtual unsafe int WriteBinary(string binFileName, byte* buf, int bufLen)
		{
			File.WriteAllBytes(binFileName, new ReadOnlySpan<byte>(buf, bufLen));
			return 3000;
		}

		/// <summary>処理バージョンチェック</summary>
		/// <param name="fileVersion">ファイルバージョン</param>
		/// <returns>処理結果</returns>
		protected abstract int CheckVerBin(UInt16 fileVersion);

		/// <summary>ファイルサイズチェック</summary>
		/// <param name="len">処理サイズ</param>
		/// <returns>処理結果</returns>
		protected abstract int CheckSizeBin(int len);

		/// <summary>部品 Setupファイルのチェック</summary>
		/// <param name="pFileBuf">ファイル内容取り込みバッファ</param>
		/// <param name="dwFileLen">ファイルバッファサイズ</param>
		/// <returns>処理結果</returns>
		protected abstract unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen);

		/// <summary>ファイルのビッグエンディアン値を本体のバイト順に変換する</summary>
		/// <param name="value">ファイルから読んだ値</param>
		/// <returns>変換後の値</returns>
		protected UInt16 Endian(UInt16 value)
		{
			return BitConverter.IsLittleEndian ? (UInt16)((value >> 8) | (value << 8)) : value;
		}
	}
}
