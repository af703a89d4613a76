// Stand-in for the in-house library's drive selection dialog (DialogSelecetDrive / DlgSelectDrive,
// IDialogSelecetDrive); only the members this project calls. Written from the callers in src/ only.
//
// DialogSelecetDrive and IDialogSelecetDrive live in Core.Lib.UserControls.MessageWindowServices
// because that is the one namespace that every file using them imports (DialogMonitorSettings.Designer.cs,
// MonitorControlPresenter.cs, .50.cs, .58.cs); only MonitorControlPresenter.cs imports
// Core.Lib.UserControls.Dialog.SelectDrive, where DlgSelectDrive (the same dialog) lives.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Core.Lib.Interface;
using Core.Lib.UserControls.MessageWindowServices;

namespace Core.Lib.UserControls.MessageWindowServices
{
	public interface IDialogSelecetDrive : IDisposable
	{
		Point Location { get; set; }

		/// <summary>Name of the chosen drive (set it before showing to preselect one).</summary>
		string SelectedDrive { get; set; }

		/// <summary>The drives offered, listed by Name.</summary>
		IList<IDeviceDrive> DriveList { get; set; }

		DialogResult ShowDialog();
	}

	/// <summary>Small form: a list box of the drives by name, OK and Cancel.</summary>
	public class DialogSelecetDrive : Form, IDialogSelecetDrive
	{
		private readonly ListBox listBoxDrives;
		private readonly Button buttonOk;
		private readonly Button buttonCancel;
		private IList<IDeviceDrive> driveList = new List<IDeviceDrive>();
		private string selectedDrive;

		public DialogSelecetDrive()
		{
			listBoxDrives = new ListBox
			{
				Name = "listBoxDrives",
				Location = new Point(12, 12),
				Size = new Size(260, 108),
				Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
				IntegralHeight = false
			};
			listBoxDrives.SelectedIndexChanged += (s, e) =>
			{
				if (listBoxDrives.SelectedIndex >= 0)
				{
					selectedDrive = (string)listBoxDrives.SelectedItem;
				}
				buttonOk.Enabled = listBoxDrives.SelectedIndex >= 0;
			};
			listBoxDrives.DoubleClick += (s, e) =>
			{
				if (listBoxDrives.SelectedIndex >= 0)
				{
					DialogResult = DialogResult.OK;
				}
			};

			buttonOk = new Button
			{
				Name = "buttonOk",
				Text = ClassLibService.LangTable["OK"],
				DialogResult = DialogResult.OK,
				Location = new Point(116, 130),
				Size = new Size(75, 23),
				Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
				Enabled = false
			};
			buttonCancel = new Button
			{
				Name = "buttonCancel",
				Text = ClassLibService.LangTable["Cancel"],
				DialogResult = DialogResult.Cancel,
				Location = new Point(197, 130),
				Size = new Size(75, 23),
				Anchor = AnchorStyles.Bottom | AnchorStyles.Right
			};

			Text = ClassLibService.LangTable["Select drive"];
			ClientSize = new Size(284, 165);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			AcceptButton = buttonOk;
			CancelButton = buttonCancel;
			Controls.Add(listBoxDrives);
			Controls.Add(buttonOk);
			Controls.Add(buttonCancel);
		}

		public string SelectedDrive
		{
			get => selectedDrive;
			set
			{
				selectedDrive = value;
				SelectByName();
			}
		}

		public IList<IDeviceDrive> DriveList
		{
			get => driveList;
			set
			{
				driveList = value ?? new List<IDeviceDrive>();
				listBoxDrives.BeginUpdate();
				listBoxDrives.Items.Clear();
				foreach (IDeviceDrive drive in driveList)
				{
					if (drive != null)
					{
						listBoxDrives.Items.Add(drive.Name ?? string.Empty);
					}
				}
				listBoxDrives.EndUpdate();
				SelectByName();
			}
		}

		/// <summary>The list box, e.g. for tests.</summary>
		public ListBox ListBoxDrives => listBoxDrives;

		private void SelectByName()
		{
			int index = selectedDrive == null ? -1 : listBoxDrives.Items.IndexOf(selectedDrive);
			if (index < 0 && listBoxDrives.Items.Count > 0 && selectedDrive == null)
			{
				index = 0;
			}
			string keep = selectedDrive;
			listBoxDrives.SelectedIndex = index;
			if (index < 0)
			{
				selectedDrive = keep;
			}
			buttonOk.Enabled = index >= 0;
		}
	}
}

namespace Core.Lib.UserControls.Dialog.SelectDrive
{
	/// <summary>The same dialog under the name MonitorControlPresenter.cs creates.</summary>
	public class DlgSelectDrive : DialogSelecetDrive
	{
	}
}
