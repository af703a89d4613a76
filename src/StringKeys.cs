namespace MonCtrlLib
{
	/// <summary>
	/// Keys of the texts that the presenter logs and shows; GetLangString translates each key, and
	/// a key without a translation is shown as it is.
	/// </summary>
	internal static class LoggerText
	{
		internal const string MsgCaptionConfirmClose = "MsgCaptionConfirmClose";
		internal const string MsgBoxContentConfirmMonitorClose = "MsgBoxContentConfirmMonitorClose";
		internal const string MsgMonitorFileOpenWhileRunning = "MsgMonitorFileOpenWhileRunning";
	}

	/// <summary>
	/// Keys of the texts of the bit mask dialog.
	/// </summary>
	internal static class InStrs
	{
		internal const string iStr_BitMask = "BitMask";
		internal const string iStr_AllSet = "AllSet";
		internal const string iStr_AllClear = "AllClear";
		internal const string iStr_OK = "OK";
		internal const string iStr_Cancel = "Cancel";
	}
}
