/*
 * Shows a dialog of 32 check boxes that edits one signal's 32-bit Mask, which is held by an
 * IMonitorControl. The constructor reads the signal at the given index, labels the boxes from its
 * BitNames, and ticks each box whose bit is set in Mask. For I16 and U16 signals it greys out bits
 * 16 to 31. All Set and All Clear only change the boxes: the signal's Mask is written back only
 * when OK is clicked, by rebuilding the value bit by bit, and Cancel just closes. Callers reach
 * the form through the IDialogSignalMask members at the end, which forward to the Form's own
 * members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Core.Lib.BaseClass;

namespace MonCtrlLib {
    /// <summary>
    /// Bit n of the mask maps to check box chkBitn throughout this class. The constructor, the OK
    /// handler and the two bulk buttons all rely on that one-to-one naming, so renaming or
    /// reordering a box must be mirrored in each of them.
    /// </summary>
    class DialogSignalMask : Form, IDialogSignalMask {
        /// <summary>
        /// Index into monitorCtrl.Signals of the signal being edited, kept so the OK handler writes
        /// back to the same entry the constructor read.
        /// </summary>
        private int signalIndex;
        /// <summary>
        /// Source of the signal list; it is read during construction and written once, on OK.
        /// </summary>
        private IMonitorControl monitorCtrl;
        private IContainer components;
        private Button btnOK;
        private Button btnCancel;
        private CheckBox chkBit0;
        private CheckBox chkBit1;
        private CheckBox chkBit2;
        private CheckBox chkBit3;
        private CheckBox chkBit4;
        private CheckBox chkBit5;
        private CheckBox chkBit6;
        private CheckBox chkBit7;
        private CheckBox chkBit8;
        private CheckBox chkBit9;
        private CheckBox chkBit10;
        private CheckBox chkBit11;
        private CheckBox chkBit12;
        private CheckBox chkBit13;
        private CheckBox chkBit14;
        private CheckBox chkBit15;
        private CheckBox chkBit16;
        private CheckBox chkBit17;
        private CheckBox chkBit18;
        private CheckBox chkBit19;
        private CheckBox chkBit20;
        private CheckBox chkBit21;
        private CheckBox chkBit22;
        private CheckBox chkBit23;
        private CheckBox chkBit24;
        private CheckBox chkBit25;
        private CheckBox chkBit26;
        private CheckBox chkBit27;
        private CheckBox chkBit28;
        private CheckBox chkBit29;
        private CheckBox chkBit30;
        private CheckBox chkBit31;
        private Panel panelBits;
        private Button btnAllSet;
        private Button btnAllClear;

        /// <summary>
        /// InitializeComponent must run first because it creates every check box and button that
        /// the following lines label and tick. The localized strings then replace the designer's
        /// English defaults, and the title becomes the bit-mask caption, a colon, and the signal's
        /// FaceName. FixedDialog stops the user from resizing the fixed-position layout.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DialogSignalMask(IMonitorControl monitorControl, int iSignal) {
            InitializeComponent();
            signalIndex = iSignal;
            monitorCtrl = monitorControl;
            List<string> bitNames = monitorCtrl.Signals[iSignal].BitNames;
            uint sigmask = monitorCtrl.Signals[iSignal].Mask;
            this.Text = MonitorControl.GetLangString(InStrs.iStr_BitMask) + " : " + monitorCtrl.Signals[iSignal].FaceName;
            btnAllSet.Text = MonitorControl.GetLangString(InStrs.iStr_AllSet);
            btnAllClear.Text = MonitorControl.GetLangString(InStrs.iStr_AllClear);
            btnOK.Text = MonitorControl.GetLangString(InStrs.iStr_OK);
            btnCancel.Text = MonitorControl.GetLangString(InStrs.iStr_Cancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;

            // Once the list has any entry, all 32 indexes from 0 to 31 are read, so a non-empty
            // BitNames is expected to hold at least 32 items. A null or empty name leaves the
            // designer label in place, for example "Bit 5". A null or empty list leaves all 32
            // default labels.
            if (bitNames != null && bitNames.Count > 0) {
                if (!string.IsNullOrEmpty(bitNames[0])) {
                    chkBit0.Text = bitNames[0];
                }
                if (!string.IsNullOrEmpty(bitNames[1])) {
                    chkBit1.Text = bitNames[1];
                }
                if (!string.IsNullOrEmpty(bitNames[2])) {
                    chkBit2.Text = bitNames[2];
                }
                if (!string.IsNullOrEmpty(bitNames[3])) {
                    chkBit3.Text = bitNames[3];
                }
                if (!string.IsNullOrEmpty(bitNames[4])) {
                    chkBit4.Text = bitNames[4];
                }
                if (!string.IsNullOrEmpty(bitNames[5])) {
                    chkBit5.Text = bitNames[5];
                }
                if (!string.IsNullOrEmpty(bitNames[6])) {
                    chkBit6.Text = bitNames[6];
                }
                if (!string.IsNullOrEmpty(bitNames[7])) {
                    chkBit7.Text = bitNames[7];
                }
                if (!string.IsNullOrEmpty(bitNames[8])) {
                    chkBit8.Text = bitNames[8];
                }
                if (!string.IsNullOrEmpty(bitNames[9])) {
                    chkBit9.Text = bitNames[9];
                }
                if (!string.IsNullOrEmpty(bitNames[10])) {
                    chkBit10.Text = bitNames[10];
                }
                if (!string.IsNullOrEmpty(bitNames[11])) {
                    chkBit11.Text = bitNames[11];
                }
                if (!string.IsNullOrEmpty(bitNames[12])) {
                    chkBit12.Text = bitNames[12];
                }
                if (!string.IsNullOrEmpty(bitNames[13])) {
                    chkBit13.Text = bitNames[13];
                }
                if (!string.IsNullOrEmpty(bitNames[14])) {
                    chkBit14.Text = bitNames[14];
                }
                if (!string.IsNullOrEmpty(bitNames[15])) {
                    chkBit15.Text = bitNames[15];
                }
                if (!string.IsNullOrEmpty(bitNames[16])) {
                    chkBit16.Text = bitNames[16];
                }
                if (!string.IsNullOrEmpty(bitNames[17])) {
                    chkBit17.Text = bitNames[17];
                }
                if (!string.IsNullOrEmpty(bitNames[18])) {
                    chkBit18.Text = bitNames[18];
                }
                if (!string.IsNullOrEmpty(bitNames[19])) {
                    chkBit19.Text = bitNames[19];
                }
                if (!string.IsNullOrEmpty(bitNames[20])) {
                    chkBit20.Text = bitNames[20];
                }
                if (!string.IsNullOrEmpty(bitNames[21])) {
                    chkBit21.Text = bitNames[21];
                }
                if (!string.IsNullOrEmpty(bitNames[22])) {
                    chkBit22.Text = bitNames[22];
                }
                if (!string.IsNullOrEmpty(bitNames[23])) {
                    chkBit23.Text = bitNames[23];
                }
                if (!string.IsNullOrEmpty(bitNames[24])) {
                    chkBit24.Text = bitNames[24];
                }
                if (!string.IsNullOrEmpty(bitNames[25])) {
                    chkBit25.Text = bitNames[25];
                }
                if (!string.IsNullOrEmpty(bitNames[26])) {
                    chkBit26.Text = bitNames[26];
                }
                if (!string.IsNullOrEmpty(bitNames[27])) {
                    chkBit27.Text = bitNames[27];
                }
                if (!string.IsNullOrEmpty(bitNames[28])) {
                    chkBit28.Text = bitNames[28];
                }
                if (!string.IsNullOrEmpty(bitNames[29])) {
                    chkBit29.Text = bitNames[29];
                }
                if (!string.IsNullOrEmpty(bitNames[30])) {
                    chkBit30.Text = bitNames[30];
                }
                if (!string.IsNullOrEmpty(bitNames[31])) {
                    chkBit31.Text = bitNames[31];
                }
            }
            // Each box reflects one bit of the current mask; for example, a mask of 0x00000005
            // ticks chkBit0 and chkBit2 and leaves the other 30 clear. This runs for every data
            // type, so even the upper boxes disabled below show any upper bits the mask already
            // holds.
            chkBit0.Checked = (sigmask & (0x00000001)) != 0;
            chkBit1.Checked = (sigmask & (0x00000002)) != 0;
            chkBit2.Checked = (sigmask & (0x00000004)) != 0;
            chkBit3.Checked = (sigmask & (0x00000008)) != 0;
            chkBit4.Checked = (sigmask & (0x00000010)) != 0;
            chkBit5.Checked = (sigmask & (0x00000020)) != 0;
            chkBit6.Checked = (sigmask & (0x00000040)) != 0;
            chkBit7.Checked = (sigmask & (0x00000080)) != 0;
            chkBit8.Checked = (sigmask & (0x00000100)) != 0;
            chkBit9.Checked = (sigmask & (0x00000200)) != 0;
            chkBit10.Checked = (sigmask & (0x00000400)) != 0;
            chkBit11.Checked = (sigmask & (0x00000800)) != 0;
            chkBit12.Checked = (sigmask & (0x00001000)) != 0;
            chkBit13.Checked = (sigmask & (0x00002000)) != 0;
            chkBit14.Checked = (sigmask & (0x00004000)) != 0;
            chkBit15.Checked = (sigmask & (0x00008000)) != 0;
            chkBit16.Checked = (sigmask & (0x00010000)) != 0;
            chkBit17.Checked = (sigmask & (0x00020000)) != 0;
            chkBit18.Checked = (sigmask & (0x00040000)) != 0;
            chkBit19.Checked = (sigmask & (0x00080000)) != 0;
            chkBit20.Checked = (sigmask & (0x00100000)) != 0;
            chkBit21.Checked = (sigmask & (0x00200000)) != 0;
            chkBit22.Checked = (sigmask & (0x00400000)) != 0;
            chkBit23.Checked = (sigmask & (0x00800000)) != 0;
            chkBit24.Checked = (sigmask & (0x01000000)) != 0;
            chkBit25.Checked = (sigmask & (0x02000000)) != 0;
            chkBit26.Checked = (sigmask & (0x04000000)) != 0;
            chkBit27.Checked = (sigmask & (0x08000000)) != 0;
            chkBit28.Checked = (sigmask & (0x10000000)) != 0;
            chkBit29.Checked = (sigmask & (0x20000000)) != 0;
            chkBit30.Checked = (sigmask & (0x40000000)) != 0;
            chkBit31.Checked = (sigmask & (0x80000000)) != 0;

            // 16-bit signals use only the lower 16 bits
            if (monitorCtrl.Signals[iSignal].ParDataType == ParDataType.I16 || monitorCtrl.Signals[iSignal].ParDataType == ParDataType.U16) {
                // Disabling only stops the user from toggling these boxes. Their Checked state
                // from the mask stays, and MaskOK_Click still reads it, so upper bits already set
                // in a 16-bit signal's mask survive OK unchanged unless All Clear is used.
                chkBit16.Enabled = false;
                chkBit17.Enabled = false;
                chkBit18.Enabled = false;
                chkBit19.Enabled = false;
                chkBit20.Enabled = false;
                chkBit21.Enabled = false;
                chkBit22.Enabled = false;
                chkBit23.Enabled = false;
                chkBit24.Enabled = false;
                chkBit25.Enabled = false;
                chkBit26.Enabled = false;
                chkBit27.Enabled = false;
                chkBit28.Enabled = false;
                chkBit29.Enabled = false;
                chkBit30.Enabled = false;
                chkBit31.Enabled = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MaskOK_Click(object sender, EventArgs e) {
            // Rebuilds the mask from zero rather than editing the old value: each ticked box ORs
            // in its bit. With only chkBit0 and chkBit15 ticked, the result is 0x00000001 |
            // 0x00008000 = 0x00008001. Disabled boxes count too, since only Checked is tested.
            uint bitmask = 0;
            if (chkBit0.Checked) {
                bitmask |= 0x00000001;
            }
            if (chkBit1.Checked) {
                bitmask |= 0x00000002;
            }
            if (chkBit2.Checked) {
                bitmask |= 0x00000004;
            }
            if (chkBit3.Checked) {
                bitmask |= 0x00000008;
            }
            if (chkBit4.Checked) {
                bitmask |= 0x00000010;
            }
            if (chkBit5.Checked) {
                bitmask |= 0x00000020;
            }
            if (chkBit6.Checked) {
                bitmask |= 0x00000040;
            }
            if (chkBit7.Checked) {
                bitmask |= 0x00000080;
            }
            if (chkBit8.Checked) {
                bitmask |= 0x00000100;
            }
            if (chkBit9.Checked) {
                bitmask |= 0x00000200;
            }
            if (chkBit10.Checked) {
                bitmask |= 0x00000400;
            }
            if (chkBit11.Checked) {
                bitmask |= 0x00000800;
            }
            if (chkBit12.Checked) {
                bitmask |= 0x00001000;
            }
            if (chkBit13.Checked) {
                bitmask |= 0x00002000;
            }
            if (chkBit14.Checked) {
                bitmask |= 0x00004000;
            }
            if (chkBit15.Checked) {
                bitmask |= 0x00008000;
            }
            if (chkBit16.Checked) {
                bitmask |= 0x00010000;
            }
            if (chkBit17.Checked) {
                bitmask |= 0x00020000;
            }
            if (chkBit18.Checked) {
                bitmask |= 0x00040000;
            }
            if (chkBit19.Checked) {
                bitmask |= 0x00080000;
            }
            if (chkBit20.Checked) {
                bitmask |= 0x00100000;
            }
            if (chkBit21.Checked) {
                bitmask |= 0x00200000;
            }
            if (chkBit22.Checked) {
                bitmask |= 0x00400000;
            }
            if (chkBit23.Checked) {
                bitmask |= 0x00800000;
            }
            if (chkBit24.Checked) {
                bitmask |= 0x01000000;
            }
            if (chkBit25.Checked) {
                bitmask |= 0x02000000;
            }
            if (chkBit26.Checked) {
                bitmask |= 0x04000000;
            }
            if (chkBit27.Checked) {
                bitmask |= 0x08000000;
            }
            if (chkBit28.Checked) {
                bitmask |= 0x10000000;
            }
            if (chkBit29.Checked) {
                bitmask |= 0x20000000;
            }
            if (chkBit30.Checked) {
                bitmask |= 0x40000000;
            }
            if (chkBit31.Checked) {
                bitmask |= 0x80000000;
            }
            // This assignment is the only place the dialog changes the signal. It happens before
            // Close, so the new mask is in place by the time ShowDialog returns to the caller.
            monitorCtrl.Signals[signalIndex].Mask = bitmask;
            Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MaskCancel_Click(object sender, EventArgs e) {
            // Closing without writing discards every toggle, including those made by All Set and
            // All Clear, because those buttons only change the boxes.
            Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AllSet_Click(object sender, System.EventArgs e) {
            // Bits 0 to 15 are ticked for every signal type.
            chkBit0.Checked = true;
            chkBit1.Checked = true;
            chkBit2.Checked = true;
            chkBit3.Checked = true;
            chkBit4.Checked = true;
            chkBit5.Checked = true;
            chkBit6.Checked = true;
            chkBit7.Checked = true;
            chkBit8.Checked = true;
            chkBit9.Checked = true;
            chkBit10.Checked = true;
            chkBit11.Checked = true;
            chkBit12.Checked = true;
            chkBit13.Checked = true;
            chkBit14.Checked = true;
            chkBit15.Checked = true;
            // 16-bit signals use only the lower 16 bits: their upper bit boxes are disabled and stay as they are
            if (!chkBit16.Enabled) {
                // Returning here leaves bits 16 to 31 as the constructor set them. So on an I16 or
                // U16 signal, All Set followed by OK gives 0x0000FFFF only when the upper bits
                // were clear to begin with.
                return;
            }
            chkBit16.Checked = true;
            chkBit17.Checked = true;
            chkBit18.Checked = true;
            chkBit19.Checked = true;
            chkBit20.Checked = true;
            chkBit21.Checked = true;
            chkBit22.Checked = true;
            chkBit23.Checked = true;
            chkBit24.Checked = true;
            chkBit25.Checked = true;
            chkBit26.Checked = true;
            chkBit27.Checked = true;
            chkBit28.Checked = true;
            chkBit29.Checked = true;
            chkBit30.Checked = true;
            chkBit31.Checked = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AllClear_Click(object sender, System.EventArgs e) {
            // Unlike All Set, this clears all 32 boxes with no Enabled check. On a 16-bit signal
            // it therefore also clears the disabled upper boxes, and the next OK writes a mask
            // with bits 16 to 31 at zero.
            chkBit0.Checked = false;
            chkBit1.Checked = false;
            chkBit2.Checked = false;
            chkBit3.Checked = false;
            chkBit4.Checked = false;
            chkBit5.Checked = false;
            chkBit6.Checked = false;
            chkBit7.Checked = false;
            chkBit8.Checked = false;
            chkBit9.Checked = false;
            chkBit10.Checked = false;
            chkBit11.Checked = false;
            chkBit12.Checked = false;
            chkBit13.Checked = false;
            chkBit14.Checked = false;
            chkBit15.Checked = false;
            chkBit16.Checked = false;
            chkBit17.Checked = false;
            chkBit18.Checked = false;
            chkBit19.Checked = false;
            chkBit20.Checked = false;
            chkBit21.Checked = false;
            chkBit22.Checked = false;
            chkBit23.Checked = false;
            chkBit24.Checked = false;
            chkBit25.Checked = false;
            chkBit26.Checked = false;
            chkBit27.Checked = false;
            chkBit28.Checked = false;
            chkBit29.Checked = false;
            chkBit30.Checked = false;
            chkBit31.Checked = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing) {
            // components is null-checked because InitializeComponent never creates it. The child
            // controls are released through base.Dispose as members of the form's control tree.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Lays out four columns of eight boxes, each with its check on the right, the highest bit
        /// at the top and the highest byte leftmost. Bits 24 to 31 sit at x 22, bits 16 to 23 at
        /// 193, bits 8 to 15 at 378 and bits 0 to 7 at 559, so the grid reads like a binary number.
        /// Bits 0 to 23 are children of panelBits, while bits 24 to 31 are added to the form itself
        /// at positions over the panel's left side. Only the four buttons get Click handlers, so
        /// ticking a box changes nothing until OK is clicked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent() {
            btnOK = new Button();
            btnCancel = new Button();
            chkBit0 = new CheckBox();
            chkBit1 = new CheckBox();
            chkBit2 = new CheckBox();
            chkBit3 = new CheckBox();
            chkBit4 = new CheckBox();
            chkBit5 = new CheckBox();
            chkBit6 = new CheckBox();
            chkBit7 = new CheckBox();
            chkBit8 = new CheckBox();
            chkBit9 = new CheckBox();
            chkBit10 = new CheckBox();
            chkBit11 = new CheckBox();
            chkBit12 = new CheckBox();
            chkBit13 = new CheckBox();
            chkBit14 = new CheckBox();
            chkBit15 = new CheckBox();
            chkBit16 = new CheckBox();
            chkBit17 = new CheckBox();
            chkBit18 = new CheckBox();
            chkBit19 = new CheckBox();
            chkBit20 = new CheckBox();
            chkBit21 = new CheckBox();
            chkBit22 = new CheckBox();
            chkBit23 = new CheckBox();
            chkBit24 = new CheckBox();
            chkBit25 = new CheckBox();
            chkBit26 = new CheckBox();
            chkBit27 = new CheckBox();
            chkBit28 = new CheckBox();
            chkBit29 = new CheckBox();
            chkBit30 = new CheckBox();
            chkBit31 = new CheckBox();
            panelBits = new Panel();
            btnAllSet = new Button();
            btnAllClear = new Button();
            panelBits.SuspendLayout();
            SuspendLayout();
            btnOK.BackColor = Color.FromArgb(240, 240, 240);
            btnOK.Location = new Point(191, 240);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 65;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = false;
            btnOK.Click += MaskOK_Click;
            btnCancel.BackColor = Color.FromArgb(240, 240, 240);
            btnCancel.Location = new Point(560, 240);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 66;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += MaskCancel_Click;
            chkBit0.CheckAlign = ContentAlignment.MiddleRight;
            chkBit0.Location = new Point(559, 182);
            chkBit0.Name = "chkBit0";
            chkBit0.RightToLeft = RightToLeft.Yes;
            chkBit0.Size = new Size(172, 24);
            chkBit0.TabIndex = 67;
            chkBit0.Text = "Bit 0";
            chkBit0.TextAlign = ContentAlignment.MiddleRight;
            chkBit0.UseVisualStyleBackColor = true;
            chkBit1.CheckAlign = ContentAlignment.MiddleRight;
            chkBit1.Location = new Point(559, 160);
            chkBit1.Name = "chkBit1";
            chkBit1.RightToLeft = RightToLeft.Yes;
            chkBit1.Size = new Size(172, 24);
            chkBit1.TabIndex = 68;
            chkBit1.Text = "Bit 1";
            chkBit1.TextAlign = ContentAlignment.MiddleRight;
            chkBit1.UseVisualStyleBackColor = true;
            chkBit2.CheckAlign = ContentAlignment.MiddleRight;
            chkBit2.Location = new Point(559, 138);
            chkBit2.Name = "chkBit2";
            chkBit2.RightToLeft = RightToLeft.Yes;
            chkBit2.Size = new Size(172, 24);
            chkBit2.TabIndex = 69;
            chkBit2.Text = "Bit 2";
            chkBit2.TextAlign = ContentAlignment.MiddleRight;
            chkBit2.UseVisualStyleBackColor = true;
            chkBit3.CheckAlign = ContentAlignment.MiddleRight;
            chkBit3.Location = new Point(559, 116);
            chkBit3.Name = "chkBit3";
            chkBit3.RightToLeft = RightToLeft.Yes;
            chkBit3.Size = new Size(172, 24);
            chkBit3.TabIndex = 70;
            chkBit3.Text = "Bit 3";
            chkBit3.TextAlign = ContentAlignment.MiddleRight;
            chkBit3.UseVisualStyleBackColor = true;
            chkBit4.CheckAlign = ContentAlignment.MiddleRight;
            chkBit4.Location = new Point(559, 84);
            chkBit4.Name = "chkBit4";
            chkBit4.RightToLeft = RightToLeft.Yes;
            chkBit4.Size = new Size(172, 24);
            chkBit4.TabIndex = 71;
            chkBit4.Text = "Bit 4";
            chkBit4.TextAlign = ContentAlignment.MiddleRight;
            chkBit4.UseVisualStyleBackColor = true;
            chkBit5.CheckAlign = ContentAlignment.MiddleRight;
            chkBit5.Location = new Point(559, 62);
            chkBit5.Name = "chkBit5";
            chkBit5.RightToLeft = RightToLeft.Yes;
            chkBit5.Size = new Size(172, 24);
            chkBit5.TabIndex = 72;
            chkBit5.Text = "Bit 5";
            chkBit5.TextAlign = ContentAlignment.MiddleRight;
            chkBit5.UseVisualStyleBackColor = true;
            chkBit6.CheckAlign = ContentAlignment.MiddleRight;
            chkBit6.Location = new Point(559, 40);
            chkBit6.Name = "chkBit6";
            chkBit6.RightToLeft = RightToLeft.Yes;
            chkBit6.Size = new Size(172, 24);
            chkBit6.TabIndex = 73;
            chkBit6.Text = "Bit 6";
            chkBit6.TextAlign = ContentAlignment.MiddleRight;
            chkBit6.UseVisualStyleBackColor = true;
            chkBit7.CheckAlign = ContentAlignment.MiddleRight;
            chkBit7.Location = new Point(559, 18);
            chkBit7.Name = "chkBit7";
            chkBit7.RightToLeft = RightToLeft.Yes;
            chkBit7.Size = new Size(172, 24);
            chkBit7.TabIndex = 74;
            chkBit7.Text = "Bit 7";
            chkBit7.TextAlign = ContentAlignment.MiddleRight;
            chkBit7.UseVisualStyleBackColor = true;
            chkBit8.CheckAlign = ContentAlignment.MiddleRight;
            chkBit8.Location = new Point(378, 183);
            chkBit8.Name = "chkBit8";
            chkBit8.RightToLeft = RightToLeft.Yes;
            chkBit8.Size = new Size(172, 24);
            chkBit8.TabIndex = 75;
            chkBit8.Text = "Bit 8";
            chkBit8.TextAlign = ContentAlignment.MiddleRight;
            chkBit8.UseVisualStyleBackColor = true;
            chkBit9.CheckAlign = ContentAlignment.MiddleRight;
            chkBit9.Location = new Point(378, 161);
            chkBit9.Name = "chkBit9";
            chkBit9.RightToLeft = RightToLeft.Yes;
            chkBit9.Size = new Size(172, 24);
            chkBit9.TabIndex = 76;
            chkBit9.Text = "Bit 9";
            chkBit9.TextAlign = ContentAlignment.MiddleRight;
            chkBit9.UseVisualStyleBackColor = true;
            chkBit10.CheckAlign = ContentAlignment.MiddleRight;
            chkBit10.Location = new Point(378, 139);
            chkBit10.Name = "chkBit10";
            chkBit10.RightToLeft = RightToLeft.Yes;
            chkBit10.Size = new Size(172, 24);
            chkBit10.TabIndex = 77;
            chkBit10.Text = "Bit 10";
            chkBit10.TextAlign = ContentAlignment.MiddleRight;
            chkBit10.UseVisualStyleBackColor = true;
            chkBit11.CheckAlign = ContentAlignment.MiddleRight;
            chkBit11.Location = new Point(378, 117);
            chkBit11.Name = "chkBit11";
            chkBit11.RightToLeft = RightToLeft.Yes;
            chkBit11.Size = new Size(172, 24);
            chkBit11.TabIndex = 78;
            chkBit11.Text = "Bit 11";
            chkBit11.TextAlign = ContentAlignment.MiddleRight;
            chkBit11.UseVisualStyleBackColor = true;
            chkBit12.CheckAlign = ContentAlignment.MiddleRight;
            chkBit12.Location = new Point(378, 82);
            chkBit12.Name = "chkBit12";
            chkBit12.RightToLeft = RightToLeft.Yes;
            chkBit12.Size = new Size(172, 24);
            chkBit12.TabIndex = 79;
            chkBit12.Text = "Bit 12";
            chkBit12.TextAlign = ContentAlignment.MiddleRight;
            chkBit12.UseVisualStyleBackColor = true;
            chkBit13.CheckAlign = ContentAlignment.MiddleRight;
            chkBit13.Location = new Point(378, 61);
            chkBit13.Name = "chkBit13";
            chkBit13.RightToLeft = RightToLeft.Yes;
            chkBit13.Size = new Size(172, 24);
            chkBit13.TabIndex = 80;
            chkBit13.Text = "Bit 13";
            chkBit13.TextAlign = ContentAlignment.MiddleRight;
            chkBit13.UseVisualStyleBackColor = true;
            chkBit14.CheckAlign = ContentAlignment.MiddleRight;
            chkBit14.Location = new Point(378, 40);
            chkBit14.Name = "chkBit14";
            chkBit14.RightToLeft = RightToLeft.Yes;
            chkBit14.Size = new Size(172, 24);
            chkBit14.TabIndex = 81;
            chkBit14.Text = "Bit 14";
            chkBit14.TextAlign = ContentAlignment.MiddleRight;
            chkBit14.UseVisualStyleBackColor = true;
            chkBit15.CheckAlign = ContentAlignment.MiddleRight;
            chkBit15.Location = new Point(378, 19);
            chkBit15.Name = "chkBit15";
            chkBit15.RightToLeft = RightToLeft.Yes;
            chkBit15.Size = new Size(172, 24);
            chkBit15.TabIndex = 82;
            chkBit15.Text = "Bit 15";
            chkBit15.TextAlign = ContentAlignment.MiddleRight;
            chkBit15.UseVisualStyleBackColor = true;
            chkBit16.CheckAlign = ContentAlignment.MiddleRight;
            chkBit16.Location = new Point(193, 181);
            chkBit16.Name = "chkBit16";
            chkBit16.RightToLeft = RightToLeft.Yes;
            chkBit16.Size = new Size(172, 24);
            chkBit16.TabIndex = 83;
            chkBit16.Text = "Bit 16";
            chkBit16.TextAlign = ContentAlignment.MiddleRight;
            chkBit16.UseVisualStyleBackColor = true;
            chkBit17.CheckAlign = ContentAlignment.MiddleRight;
            chkBit17.Location = new Point(193, 159);
            chkBit17.Name = "chkBit17";
            chkBit17.RightToLeft = RightToLeft.Yes;
            chkBit17.Size = new Size(172, 24);
            chkBit17.TabIndex = 84;
            chkBit17.Text = "Bit 17";
            chkBit17.TextAlign = ContentAlignment.MiddleRight;
            chkBit17.UseVisualStyleBackColor = true;
            chkBit18.CheckAlign = ContentAlignment.MiddleRight;
            chkBit18.Location = new Point(193, 137);
            chkBit18.Name = "chkBit18";
            chkBit18.RightToLeft = RightToLeft.Yes;
            chkBit18.Size = new Size(172, 24);
            chkBit18.TabIndex = 85;
            chkBit18.Text = "Bit 18";
            chkBit18.TextAlign = ContentAlignment.MiddleRight;
            chkBit18.UseVisualStyleBackColor = true;
            chkBit19.CheckAlign = ContentAlignment.MiddleRight;
            chkBit19.Location = new Point(193, 115);
            chkBit19.Name = "chkBit19";
            chkBit19.RightToLeft = RightToLeft.Yes;
            chkBit19.Size = new Size(172, 24);
            chkBit19.TabIndex = 86;
            chkBit19.Text = "Bit 19";
            chkBit19.TextAlign = ContentAlignment.MiddleRight;
            chkBit19.UseVisualStyleBackColor = true;
            chkBit20.CheckAlign = ContentAlignment.MiddleRight;
            chkBit20.Location = new Point(193, 83);
            chkBit20.Name = "chkBit20";
            chkBit20.RightToLeft = RightToLeft.Yes;
            chkBit20.Size = new Size(172, 24);
            chkBit20.TabIndex = 87;
            chkBit20.Text = "Bit 20";
            chkBit20.TextAlign = ContentAlignment.MiddleRight;
            chkBit20.UseVisualStyleBackColor = true;
            chkBit21.CheckAlign = ContentAlignment.MiddleRight;
            chkBit21.Location = new Point(193, 61);
            chkBit21.Name = "chkBit21";
            chkBit21.RightToLeft = RightToLeft.Yes;
            chkBit21.Size = new Size(172, 24);
            chkBit21.TabIndex = 88;
            chkBit21.Text = "Bit 21";
            chkBit21.TextAlign = ContentAlignment.MiddleRight;
            chkBit21.UseVisualStyleBackColor = true;
            chkBit22.CheckAlign = ContentAlignment.MiddleRight;
            chkBit22.Location = new Point(193, 39);
            chkBit22.Name = "chkBit22";
            chkBit22.RightToLeft = RightToLeft.Yes;
            chkBit22.Size = new Size(172, 24);
            chkBit22.TabIndex = 89;
            chkBit22.Text = "Bit 22";
            chkBit22.TextAlign = ContentAlignment.MiddleRight;
            chkBit22.UseVisualStyleBackColor = true;
            chkBit23.CheckAlign = ContentAlignment.MiddleRight;
            chkBit23.Location = new Point(193, 17);
            chkBit23.Name = "chkBit23";
            chkBit23.RightToLeft = RightToLeft.Yes;
            chkBit23.Size = new Size(172, 24);
            chkBit23.TabIndex = 90;
            chkBit23.Text = "Bit 23";
            chkBit23.TextAlign = ContentAlignment.MiddleRight;
            chkBit23.UseVisualStyleBackColor = true;
            chkBit24.CheckAlign = ContentAlignment.MiddleRight;
            chkBit24.Location = new Point(22, 197);
            chkBit24.Name = "chkBit24";
            chkBit24.RightToLeft = RightToLeft.Yes;
            chkBit24.Size = new Size(172, 24);
            chkBit24.TabIndex = 91;
            chkBit24.Text = "Bit 24";
            chkBit24.TextAlign = ContentAlignment.MiddleRight;
            chkBit24.UseVisualStyleBackColor = true;
            chkBit25.CheckAlign = ContentAlignment.MiddleRight;
            chkBit25.Location = new Point(22, 175);
            chkBit25.Name = "chkBit25";
            chkBit25.RightToLeft = RightToLeft.Yes;
            chkBit25.Size = new Size(172, 24);
            chkBit25.TabIndex = 92;
            chkBit25.Text = "Bit 25";
            chkBit25.TextAlign = ContentAlignment.MiddleRight;
            chkBit25.UseVisualStyleBackColor = true;
            chkBit26.CheckAlign = ContentAlignment.MiddleRight;
            chkBit26.Location = new Point(22, 153);
            chkBit26.Name = "chkBit26";
            chkBit26.RightToLeft = RightToLeft.Yes;
            chkBit26.Size = new Size(172, 24);
            chkBit26.TabIndex = 93;
            chkBit26.Text = "Bit 26";
            chkBit26.TextAlign = ContentAlignment.MiddleRight;
            chkBit26.UseVisualStyleBackColor = true;
            chkBit27.CheckAlign = ContentAlignment.MiddleRight;
            chkBit27.Location = new Point(22, 131);
            chkBit27.Name = "chkBit27";
            chkBit27.RightToLeft = RightToLeft.Yes;
            chkBit27.Size = new Size(172, 24);
            chkBit27.TabIndex = 94;
            chkBit27.Text = "Bit 27";
            chkBit27.TextAlign = ContentAlignment.MiddleRight;
            chkBit27.UseVisualStyleBackColor = true;
            chkBit28.CheckAlign = ContentAlignment.MiddleRight;
            chkBit28.Location = new Point(22, 96);
            chkBit28.Name = "chkBit28";
            chkBit28.RightToLeft = RightToLeft.Yes;
            chkBit28.Size = new Size(172, 24);
            chkBit28.TabIndex = 95;
            chkBit28.Text = "Bit 28";
            chkBit28.TextAlign = ContentAlignment.MiddleRight;
            chkBit28.UseVisualStyleBackColor = true;
            chkBit29.CheckAlign = ContentAlignment.MiddleRight;
            chkBit29.Location = new Point(22, 75);
            chkBit29.Name = "chkBit29";
            chkBit29.RightToLeft = RightToLeft.Yes;
            chkBit29.Size = new Size(172, 24);
            chkBit29.TabIndex = 96;
            chkBit29.Text = "Bit 29";
            chkBit29.TextAlign = ContentAlignment.MiddleRight;
            chkBit29.UseVisualStyleBackColor = true;
            chkBit30.CheckAlign = ContentAlignment.MiddleRight;
            chkBit30.Location = new Point(22, 54);
            chkBit30.Name = "chkBit30";
            chkBit30.RightToLeft = RightToLeft.Yes;
            chkBit30.Size = new Size(172, 24);
            chkBit30.TabIndex = 97;
            chkBit30.Text = "Bit 30";
            chkBit30.TextAlign = ContentAlignment.MiddleRight;
            chkBit30.UseVisualStyleBackColor = true;
            chkBit31.CheckAlign = ContentAlignment.MiddleRight;
            chkBit31.Location = new Point(22, 33);
            chkBit31.Name = "chkBit31";
            chkBit31.RightToLeft = RightToLeft.Yes;
            chkBit31.Size = new Size(172, 24);
            chkBit31.TabIndex = 98;
            chkBit31.Text = "Bit 31";
            chkBit31.TextAlign = ContentAlignment.MiddleRight;
            chkBit31.UseVisualStyleBackColor = true;
            panelBits.BorderStyle = BorderStyle.Fixed3D;
            panelBits.Controls.Add(chkBit10);
            panelBits.Controls.Add(chkBit0);
            panelBits.Controls.Add(chkBit1);
            panelBits.Controls.Add(chkBit2);
            panelBits.Controls.Add(chkBit3);
            panelBits.Controls.Add(chkBit4);
            panelBits.Controls.Add(chkBit23);
            panelBits.Controls.Add(chkBit5);
            panelBits.Controls.Add(chkBit22);
            panelBits.Controls.Add(chkBit21);
            panelBits.Controls.Add(chkBit6);
            panelBits.Controls.Add(chkBit20);
            panelBits.Controls.Add(chkBit7);
            panelBits.Controls.Add(chkBit19);
            panelBits.Controls.Add(chkBit8);
            panelBits.Controls.Add(chkBit18);
            panelBits.Controls.Add(chkBit9);
            panelBits.Controls.Add(chkBit17);
            panelBits.Controls.Add(chkBit11);
            panelBits.Controls.Add(chkBit16);
            panelBits.Controls.Add(chkBit12);
            panelBits.Controls.Add(chkBit13);
            panelBits.Controls.Add(chkBit15);
            panelBits.Controls.Add(chkBit14);
            panelBits.Location = new Point(12, 13);
            panelBits.Name = "panelBits";
            panelBits.Size = new Size(760, 221);
            panelBits.TabIndex = 99;
            btnAllSet.BackColor = Color.FromArgb(240, 240, 240);
            btnAllSet.Location = new Point(778, 63);
            btnAllSet.Name = "btnAllSet";
            btnAllSet.Size = new Size(75, 23);
            btnAllSet.TabIndex = 100;
            btnAllSet.Text = "All Set";
            btnAllSet.UseVisualStyleBackColor = false;
            btnAllSet.Click += AllSet_Click;
            btnAllClear.BackColor = Color.FromArgb(240, 240, 240);
            btnAllClear.Location = new Point(778, 171);
            btnAllClear.Name = "btnAllClear";
            btnAllClear.Size = new Size(75, 23);
            btnAllClear.TabIndex = 101;
            btnAllClear.Text = "All Clear";
            btnAllClear.UseVisualStyleBackColor = false;
            btnAllClear.Click += AllClear_Click;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            ClientSize = new Size(861, 269);
            Controls.Add(btnAllClear);
            Controls.Add(btnAllSet);
            Controls.Add(chkBit31);
            Controls.Add(chkBit30);
            Controls.Add(chkBit29);
            Controls.Add(chkBit28);
            Controls.Add(chkBit27);
            Controls.Add(chkBit26);
            Controls.Add(chkBit25);
            Controls.Add(chkBit24);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(panelBits);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DialogSignalMask";
            Text = "Bit Mask";
            panelBits.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// These explicit interface implementations forward to the Form's own StartPosition and
        /// Location, so a caller holding only IDialogSignalMask can place the dialog before showing
        /// it.
        /// </summary>
        System.Windows.Forms.FormStartPosition IDialogSignalMask.StartPosition {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => StartPosition;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => StartPosition = value;
        }

        System.Drawing.Point IDialogSignalMask.Location {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Location;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => Location = value;
        }

        /// <summary>
        /// Runs the dialog modally and returns once MaskOK_Click or MaskCancel_Click calls Close,
        /// or the user closes the window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        System.Windows.Forms.DialogResult IDialogSignalMask.ShowDialog() => ShowDialog();

        /// <summary>
        /// Shows the dialog without blocking; the mask is still written only when OK is clicked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IDialogSignalMask.Show() => Show();

        /// <summary>
        /// Hides the form without closing it, so the boxes keep their current state for a later
        /// Show.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IDialogSignalMask.Hide() => Hide();
    }
}
