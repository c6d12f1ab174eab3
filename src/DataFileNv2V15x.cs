/*
 * Builds on the 13x rules, not the 14x ones. Versions 65530 to 65533 pass, as do lengths 35168,
 * 133916, 133836, 103304 and 103268. Save and load forward straight to the base class, so byte
 * inversion is unchanged. GetSoftwareVersion is not overridden here and stays at the inherited
 * 65530. The nested enum defines merge flags, single bits and composite masks.
 */
using System;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// NX100V1.5x用データファイルロードクラス
	/// </summary>
	public class DataFileNv2V15x : DataFileNv25v13x
	{
		/// <summary>
		/// Backed by long because the highest members use bits 32 and 33, past the range of a
		/// 32-bit int.
		/// </summary>
		public enum MergeFlags_V15x : long
		{						/* Merge 用処理フラグ          ( MeFlag    ) */
			Dummy = 0,
				SetupChkFlg = 1L << 0,
				SetupSetupVer = 1L << 1,
				SetupSystem = 1L << 2,
				SetupNwCam = 1L << 3,
				SetupRecevent_Old = 1L << 4,
				SetupDisplay = 1L << 5,
				SetupNwSetupBaseLineSpeed = 1L << 6,
				SetupNwSetupBaseNetCtrl = 1L << 7,
				SetupNwSetupBaseFtpPort = 1L << 8,
				SetupNwSetupBaseHttpPortNum = 1L << 9,
				SetupNwSetupBaseIpv4 = 1L << 10,
				SetupNwSetupBaseIpv6 = 1L << 11,
				/// <summary>
				/// Bits 6 to 11 combined, value 0xFC0.
				/// </summary>
				SetupNwSetupBase = SetupNwSetupBaseLineSpeed | SetupNwSetupBaseNetCtrl | SetupNwSetupBaseFtpPort |
				                   SetupNwSetupBaseHttpPortNum | SetupNwSetupBaseIpv4 | SetupNwSetupBaseIpv6,
				SetupNwSetupDns = 1L << 12,
				SetupNwSetupMail = 1L << 13,
				SetupNwSetupPanP = 1L << 14,
				SetupNwSetupNtp = 1L << 15,
				SetupNwSetupSnmp = 1L << 16,
				SetupNwSetupFtp = 1L << 17,
				SetupNwSetupProxy = 1L << 18,
				/// <summary>
				/// Covers bits 6 to 18, value 0x7FFC0. No member uses bit 19.
				/// </summary>
				SetupNwSetup = SetupNwSetupBase | SetupNwSetupDns | SetupNwSetupMail | SetupNwSetupPanP |
				               SetupNwSetupNtp | SetupNwSetupSnmp | SetupNwSetupFtp | SetupNwSetupProxy,
				SetupUserSetup = 1L << 20,
				SetupMaintenance = 1L << 21,
				SetupScheduleRec = 1L << 22,
				SetupCommunicate = 1L << 23,
				SetupEmergencyRec = 1L << 24,
				SetupCheckSum = 1L << 25,
				/// <summary>
				/// This mask sets bits 2 to 18 and 20 to 24. It leaves out SetupChkFlg,
				/// SetupSetupVer, SetupCheckSum and bit 19.
				/// </summary>
				SetupALL = 0x01f7fffc,
				SetupVerUpV120Flg = 1L << 28,
				SetupCheckSumV120 = 1L << 29,
				/// <summary>
				/// Bit 28 is not in SetupALL, so adding it equals OR-ing it in. The same holds for
				/// bits 30 and 32 in the next composites, and none of them includes the checksum
				/// bits 29, 31 or 33.
				/// </summary>
				SetupV120ALL = SetupALL + SetupVerUpV120Flg,
				SetupVerUpV130Flg = 1L << 30,
				SetupCheckSumV130 = 1L << 31,
				SetupV130ALL = SetupV120ALL + SetupVerUpV130Flg,
				SetupVerUpV150Flg = 1L << 32,
				SetupCheckSumV150 = 1L << 33,
				SetupV150ALL = SetupV130ALL + SetupVerUpV150Flg,
		}

		/// <summary>BIN形式の設定ファイルを読み込みます</summary>
		/// <param name="fileName">ファイル名（パスを含む）</param>
		/// <param name="propRec">録画設定プロパティ情報</param>
		/// <returns>3000 : 処理完了
		/// その他 : エラーコード</returns>
		protected override int LoadBin(string fileName, RecProperties propRec)
		{
			// Forwards unchanged, so loading follows the inherited path.
			return base.LoadBin(fileName, propRec);
		}
		
		/// <summary>BIN形式の設定ファイルを書き出します</summary>
		///<param name="PropRec">録画設定プロパティ情報</param>
		/// <param name="strFileName">ファイル名（パスを含む）</param>
		/// <returns>3000 : 処理完了
		/// その他 : エラーコード</returns>
		protected override int SaveBin(RecProperties PropRec, string strFileName)
		{
			// Forwards unchanged to the inherited save.
			return base.SaveBin(PropRec, strFileName);
		}

		/// <summary>部品 Setupファイルのチェック</summary>
		/// <param name="pFileBuf">ファイル内容取り込みバッファ</param>
		/// <param name="dwFileLen">ファイルバッファサイズ</param>
		/// <returns>処理結果</returns>
		protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
		{
			// Unlike the ancestors' checks, this one writes no log on failure. It returns the
			// version code first, then the size code.
			int verRet = CheckVerBin(Endian(*(UInt16*)(pFileBuf+4)));
			int sizeRet;
			if (3000 != verRet) {
				return verRet;
			}
			sizeRet = CheckSizeBin(dwFileLen);
			return (3000 == sizeRet) ? 3000 : sizeRet;
		}

		/// <summary>処理バージョンチェック</summary>
		/// <param name="fileVersion">ファイルバージョン</param>
		/// <returns>処理結果</returns>
		protected override int CheckVerBin(UInt16 fileVersion)
		{
			// Falls back to the parent chain, which accepts 65530 to 65533.
			return ((65531 == fileVersion) ||
			        (3000 == base.CheckVerBin(fileVersion))) ? 3000 : 3028;
		}

		/// <summary>ファイルサイズチェック</summary>
		/// <param name="len">処理サイズ</param>
		/// <returns>処理結果</returns>
		protected override int CheckSizeBin(int len)
		{
			// 35168 is tried first, then the four inherited lengths.
			return ((35168 == len) ||
			        (3000 == base.CheckSizeBin(len))) ? 3000 : 3026;
		}
	}
}
