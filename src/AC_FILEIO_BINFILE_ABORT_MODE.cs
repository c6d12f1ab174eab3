namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// BINファイル書き込みモード
	/// </summary>
	public enum AC_FILEIO_BINFILE_ABORT_MODE
	{
	}
}
