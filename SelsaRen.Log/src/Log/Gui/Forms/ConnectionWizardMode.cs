/*
 * Modes the connection wizard runs in; by declaration order New is 0, Open is 1 and Edit is 2.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Controls.Wizard;
using SelsaRen.Log.Gui.Remoting;
using SelsaRen.Log.Gui.Remoting.Log;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace SelsaRen.Log.Gui.Forms
{
	public enum ConnectionWizardMode
	{
		New,
		Open,
		Edit
	}
}
