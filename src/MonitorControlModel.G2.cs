/*
 * Names that the presenter parts P.8-P.16 use for members of the model: each one stands for the
 * declared member it returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MonCtrlLib
{
	public partial interface IMonitorControlModel
	{
	}

	public partial class MonitorControlModel
	{
	}
}
