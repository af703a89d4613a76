// Stand-in for the in-house library's message window service (Core.Lib.UserControls.MessageWindowServices);
// only the members this project calls. Written from the callers in src/ only.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;

namespace Core.Lib.UserControls.MessageWindowServices
{
	/// <summary>Kind of message window; decides the icon. All spellings the sources use.</summary>
	public enum DialogType
	{
		None,
		OK,
		OkOnly,
		Standard,
		Message,
		MessageDialog,
		MESSAGEBOX,
		Information,
		INFORMATION,
		HintDialog,
		Question,
		QUESTION,
		YesNo,
		YesNoCancelDialog,
		Warning,
		WarningDialog,
		Error,
		ERROR,
		Critical
	}

	/// <summary>How the optional content of a message window is shown.</summary>
	public enum ContentDisplayMethod
	{
		Default = 0,
		None,
		Popup,
		Text,
		ListItem
	}

	/// <summary>
	/// Text, caption, id and buttons of one message window. The callers pass 3, 4, 6 or 9
	/// arguments; the optional ones after the buttons are always null or a ContentDisplayMethod.
	/// </summary>
	public class DialogConfiguration
	{
		public DialogConfiguration(string text, string caption, Guid id,
		                           MessageBoxButton buttons = MessageBoxButton.OK,
		                           object content = null, string details = null,
		                           ContentDisplayMethod contentDisplayMethod = ContentDisplayMethod.Default,
		                           string checkBoxText = null, object tag = null)
		{
			Text                 = text ?? string.Empty;
			Caption              = caption ?? string.Empty;
			Id                   = id;
			Buttons              = buttons;
			Content              = content;
			Details              = details;
			ContentDisplayMethod = contentDisplayMethod;
			CheckBoxText         = checkBoxText;
			Tag                  = tag;
		}

		public string Text { get; }
		public string Caption { get; }
		public Guid Id { get; }
		public MessageBoxButton Buttons { get; }
		public object Content { get; }
		public string Details { get; }
		public ContentDisplayMethod ContentDisplayMethod { get; }
		public string CheckBoxText { get; }
		public object Tag { get; }
	}

	public interface IMessageWindowService
	{
		/// <summary>Answer of the last ShowDialog.</summary>
		MessageBoxResult Result { get; }

		/// <summary>
		/// Shows a modal message window and stores the answer in <see cref="Result"/>.
		/// x and y are a wished screen position (may be ignored).
		/// </summary>
		MessageBoxResult ShowDialog(DialogType dialogType, DialogConfiguration configuration, double? x = null, double? y = null);
	}

	/// <summary>
	/// Shows a WinForms MessageBox. A test can avoid the modal box by setting <see cref="Responder"/>
	/// (or by overriding <see cref="ShowMessageBox"/>); every call is recorded in <see cref="Shown"/>.
	/// </summary>
	public class MessageWindowService : IMessageWindowService
	{
		private readonly List<KeyValuePair<DialogType, DialogConfiguration>> shown = new List<KeyValuePair<DialogType, DialogConfiguration>>();

		public MessageBoxResult Result { get; set; }

		/// <summary>When set, called instead of the modal message box; its answer becomes Result.</summary>
		public Func<DialogType, DialogConfiguration, MessageBoxResult> Responder { get; set; }

		/// <summary>Every dialog asked for, in order.</summary>
		public IReadOnlyList<KeyValuePair<DialogType, DialogConfiguration>> Shown => shown;

		public virtual MessageBoxResult ShowDialog(DialogType dialogType, DialogConfiguration configuration, double? x = null, double? y = null)
		{
			if (configuration == null)
			{
				throw new ArgumentNullException(nameof(configuration));
			}

			lock (shown)
			{
				shown.Add(new KeyValuePair<DialogType, DialogConfiguration>(dialogType, configuration));
			}

			Result = Responder != null ? Responder(dialogType, configuration) : ShowMessageBox(dialogType, configuration);
			return Result;
		}

		protected virtual MessageBoxResult ShowMessageBox(DialogType dialogType, DialogConfiguration configuration)
		{
			string text = configuration.Text;
			if (!string.IsNullOrEmpty(configuration.Details))
			{
				text += Environment.NewLine + Environment.NewLine + configuration.Details;
			}

			DialogResult answer = MessageBox.Show(text, configuration.Caption, ToButtons(configuration.Buttons), ToIcon(dialogType));
			return ToResult(answer);
		}

		public static MessageBoxButtons ToButtons(MessageBoxButton buttons)
		{
			switch (buttons)
			{
				case MessageBoxButton.OKCancel:
					return MessageBoxButtons.OKCancel;
				case MessageBoxButton.YesNo:
					return MessageBoxButtons.YesNo;
				case MessageBoxButton.YesNoCancel:
					return MessageBoxButtons.YesNoCancel;
				default:
					return MessageBoxButtons.OK;
			}
		}

		public static MessageBoxIcon ToIcon(DialogType dialogType)
		{
			switch (dialogType)
			{
				case DialogType.None:
					return MessageBoxIcon.None;
				case DialogType.Question:
				case DialogType.QUESTION:
				case DialogType.YesNo:
				case DialogType.YesNoCancelDialog:
					return MessageBoxIcon.Question;
				case DialogType.Warning:
				case DialogType.WarningDialog:
					return MessageBoxIcon.Warning;
				case DialogType.Error:
				case DialogType.ERROR:
				case DialogType.Critical:
					return MessageBoxIcon.Error;
				default:
					return MessageBoxIcon.Information;
			}
		}

		public static MessageBoxResult ToResult(DialogResult answer)
		{
			switch (answer)
			{
				case DialogResult.OK:
					return MessageBoxResult.OK;
				case DialogResult.Cancel:
				case DialogResult.Abort:
					return MessageBoxResult.Cancel;
				case DialogResult.Yes:
					return MessageBoxResult.Yes;
				case DialogResult.No:
					return MessageBoxResult.No;
				default:
					return MessageBoxResult.None;
			}
		}
	}
}
