using System;
using System.Collections.Generic;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// NX100倉庫出し検査用データファイルロードクラス
	/// </summary>
	public abstract class DataFileNx100 : DataFileCtrl
	{
		/// <summary>
		/// Record list for the Nx4 format; this class never fills it.
		/// </summary>
		protected List<RecStructData> m_fRecPropNx4;

		/// <summary>コンストラクタ</summary>
		public DataFileNx100()
		{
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
			// Every byte is inverted in place before the base write, so the caller's buffer holds
			// the inverted bytes afterwards.
			int i;
			// A length of zero or less skips the loop and leaves the buffer unchanged.
			if (0 < bufLen) {
				i = 0;
				// １バイトずつ取り扱い
				do {
					// ビットを反転させながら
					*(buf + i) = (byte)(~(*(buf + i)));
					i++;
				} while (i < bufLen);
			}

			// The base receives the inverted buffer; inverting again restores the data when read
			// back.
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
			for (int i = 0; i < bufLen; i++) {
				*(buf + i) = (byte)ReverseBits(*(buf + i));
			}
			return base.ReadBinary(buf, bufLen);
		}

		/// <summary>CSVファイルからＢＩＮデータにコンバート</summary>
		/// <param name="pDat">ロードしたConfigデータ</param>
		/// <param name="nFileSize">ロードデータ長</param>
		/// <param name="recProp">録画プロパティストラクト</param>
		/// <param name="model">機種名</param>
		/// <returns>コンバート結果</returns>
		protected abstract unsafe int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model);

		/// <summary>
		/// 汎用ライン用NewBin更新処理
		/// </summary>
		/// <param name="propRec">録画プロパティ情報</param>
		/// <param name="fileName">セーブ対象ファイル名</param>
		/// <param name="abMode">書き込みモード</param>
		/// <param name="sVer">ソフトバージョン</param>
		/// <param name="pOldDat">設定情報ポインタ</param>
		/// <param name="len">情報長</param>
		/// <returns>汎用ライン用設定ファイル情報</returns>
		protected virtual unsafe int SaveBinNxSetupLoop(RecProperties propRec, string fileName, AC_FILEIO_BINFILE_ABORT_MODE abMode, ushort sVer, void* pOldDat, int len)
		{
			// な、なし・・・
			return 3000;
		}
		
		/// <summary>
		/// 汎用ライン用情報保存
		/// </summary>
		/// <param name="pDat">汎用ライン用設定情報</param>
		/// <param name="nFileSize">情報長</param>
		/// <param name="propRec">録画プロパティ情報</param>
		/// <returns>処理結果</returns>
		protected virtual unsafe int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec)
		{
			// な、なし・・・
			return 3000;
		}

		/// <summary>
		/// CSVファイルからＢＩＮデータに書き出し
		/// </summary>
		/// <param name="pDat">コンバートするデータ</param>
		/// <param name="nFileSize">コンバートするデータ長</param>
		/// <param name="propRec">録画プロパティ情報保存先</param>
		/// <returns>コンバート結果</returns>
		protected virtual unsafe int SaveBinNx(void* pDat, int nFileSize, RecProperties propRec)
		{
			// な、なし・・・
			return 3000;
		}

		/// <summary>ソフトウエアバージョンを取得する。</summary>
		/// <returns>ソフトウエアバージョン</returns>
		protected abstract UInt16 GetSoftwareVersion();

		/// <summary>ファイルサイズを取得する。</summary>
		/// <returns>ファイルサイズ</returns>
		protected abstract int GeFileSizeNx4();

		/// <summary>
		/// ソフトウエアバージョンから検査用バージョンをセットする
		/// </summary>
		/// <param name="pDat">設定内容配置ポインタ</param>
		/// <returns>絶対値は処理結果、符号が負なら処理は失敗</returns>
		protected abstract unsafe int SetupVerBin(void* pDat);

		/// <summary>
		/// ＢＩＮファイルのビットを反転する処理
		/// </summary>
		/// <param name="nValue">書き込み先</param>
		/// <returns>内容を反転された値</returns>
		protected int ReverseBits(int nValue)
		{
			// Bitwise complement: 0 becomes -1 and 5 becomes -6; despite the name, bit order is
			// not reversed.
			return ~nValue;
		}
		
		/// <summary>ＢＩＮファイルのビットを反転する処理（符号なし整数）</summary>
		/// <param name="dwValue">書き込み先</param>
		/// <returns>内容を反転された値</returns>
		protected uint ReverseBits(uint dwValue)
		{
			// Unsigned complement: 0x0000FFFF becomes 0xFFFF0000.
			return ~dwValue;
		}
		
		/// <summary>
		/// サム値を計算
		/// </summary>
		/// <param name="dataPtr">サム取り込みポインタ</param>
		/// <param name="uiDataSize">サムサイズ</param>
		/// <returns>取得したサム値</returns>
		protected virtual unsafe UInt16 SETUP_SumValue(byte* dataPtr, uint uiDataSize)
		{
			// Accumulates partial sums in 32 bits and folds them to 16 at the end.
			uint dwSumVal = 0;
			uint dwDataOfs = 0;
			uint dwTempSumLen;

			// With a size of zero the loop is skipped; the sum stays 0 and the result is 0xFFFF.
			if (0 != uiDataSize) {
				do {
					// Works in blocks of at most 32768 bytes; 70000 bytes is summed as 32768,
					// 32768 and 4464.
					dwTempSumLen = (32768 < uiDataSize) ? 32768 : uiDataSize;
					// Each block sum is already complemented by SETUP_getCksumBad, and those
					// complements are added together here.
					dwSumVal += SETUP_getCksumBad(dwDataOfs + dataPtr, dwTempSumLen);

					uiDataSize -= dwTempSumLen;
					dwDataOfs += dwTempSumLen;
				} while (0 != uiDataSize);
			}
			// First fold: 0x0001FFFE becomes 0x0001 + 0xFFFE = 0xFFFF.
			dwSumVal = ((dwSumVal >> 16) + (dwSumVal & 0xFFFF));
			// Second fold takes the last carry, then the result is complemented and masked to 16
			// bits.
			dwSumVal = (~(((dwSumVal >> 16) + dwSumVal))) & 0xffff;
			return (UInt16)dwSumVal;
		}

		/// <summary>
		/// サム値取得
		/// </summary>
		/// <param name="data">サム取り込みポインタ</param>
		/// <param name="nbytes">サムサイズ</param>
		/// <returns>取得したサム値</returns>
		protected unsafe UInt16 SETUP_getCksumBad(void* data, uint nbytes)
		{
			// Ones-complement style sum over 16-bit words, returned complemented.
			uint sum = 0, sum1, sum2;
			byte *ptr = (byte *)data;
			uint count, i;

			// At an odd address the first byte is shifted into the high half and skipped so later
			// word reads are even.
			if (((uint)data & 1) > 0) {
				sum = (uint)(*(byte *)data) << 8;
				ptr = (byte *)data + 1;
				// nbytes is unsigned, so an odd pointer with nbytes of 0 wraps to 0xFFFFFFFF.
				nbytes--;
			}

			sum1 = 0;
			sum2 = 0;

			i = 0;
			// count is the number of whole 16-bit words; 7 bytes gives 3.
			count = nbytes >> 1;
			// Two accumulators each take one word per pass, two words per pass in total.
			if (count >= 2) {

				// Stops while i < count - 1, so a trailing odd word is left to the check after the
				// loop.
				do {
					// Words are read in host byte order, not through Endian.
					sum1 += *((ushort *)(ptr + (i * 2)));
					sum2 += *((ushort *)(ptr + ((i + 1) * 2)));
					i = i + 2;
				} while (i < count - 1);
			}

			// Adds the last word when count is odd, or when count is 1 and the loop did not run.
			if (i < count) {
				sum += *((ushort *)(ptr + (i * 2)));
			}

			sum = sum2 + sum1 + sum;

			// A trailing odd byte is added unshifted, as the low half of a word.
			if ((nbytes & 1) > 0) {
				sum += *(ptr + nbytes - 1);
			}

			// Folds the carries into 16 bits, then complements; a zero sum gives 0xFFFF.
			sum = ((sum >> 16) + (sum & 0xFFFF));
			return (ushort)((~(((sum >> 16) + (sum & 0xffff))))&0xffff);
		}

		/// <summary>部品 Setupファイルのチェック</summary>
		/// <param name="pFileBuf">ファイル内容取り込みバッファ</param>
		/// <param name="dwFileLen">ファイルバッファサイズ</param>
		/// <returns>処理結果</returns>
		protected abstract unsafe int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen);
		
		/// <summary>
		/// 製品ごとの機種名で復帰NX用に、処理バージョンを返す
		/// </summary>
		/// <param name="len">ファイルサイズ</param>
		/// <param name="model">機種名用ポインタ</param>
		/// <returns>処理バージョン</returns>
		protected virtual UInt16 CheckSizeBinNx4(int len , ref string model)
		{
			// 65535 means the size was not recognised and model is left as passed in.
			UInt16 ushVer = 65535;
			// Only 107164 bytes is recognised; it sets version 64753 and model "NX100".
			if (107164 == len) {
				ushVer = 64753;
				model = "NX100";
			}
			return ushVer;
		}
		
		/// <summary>処理バージョンチェック</summary>
		/// <param name="fileVersion">ファイルバージョン</param>
		/// <returns>処理結果</returns>
		protected override int CheckVerBin(UInt16 fileVersion)
		{
			// Accepts only the version this class reports, with no fallback to earlier ones.
			return (GetSoftwareVersion() == fileVersion) ? 3000 : 3028;
		}

		/// <summary>処理サイズチェック</summary>
		/// <param name="len">サイズ</param>
		/// <returns>処理結果</returns>
		protected override int CheckSizeBin(int len)
		{
			// Accepts only the exact size given by GeFileSizeNx4.
			return (GeFileSizeNx4() == len) ? 3000 : 3026;
		}
	}
}
