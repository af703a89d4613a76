/*
 * Detects exactly one color, fully transparent white (A=0, R=G=B=255); when it finds that color,
 * it shows an information dialog through the given message service and then returns true.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Runtime.CompilerServices;
using System.IO.Abstractions;
using Core.Lib.UserControls.MessageWindowServices;
using System.Drawing;

namespace MonCtrlLib
{
	internal class MonCtrlStyleUtils
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsColorTransparent(System.Drawing.Color color, IMessageWindowService messageWindowService)
		{
			// Each channel check returns false at the first mismatch, so the dialog never appears
			// for near matches; for example, Color.FromArgb(0,255,255,254) returns false silently.
			if (color.A != 0)
			{
				return false;
			}
			if (color.R != byte.MaxValue)
			{
				return false;
			}
			if (color.G != byte.MaxValue)
			{
				return false;
			}
			if (color.B != byte.MaxValue)
			{
				return false;
			}
			// The message text goes through MonitorControl.GetLangString, and the dialog appears
			// on every matching call.
			messageWindowService.ShowDialog(DialogType.Information, new DialogConfiguration(MonitorControl.GetLangString("It is provided for free.\nPlease buy a licensed version."), "", new Guid("00000000-0000-0000-0000-000000000000"), MessageBoxButton.OK, null, null, default(ContentDisplayMethod), null, null), null, null);
			return true;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MonCtrlStyleUtils ()
		{
		}
	}
}
