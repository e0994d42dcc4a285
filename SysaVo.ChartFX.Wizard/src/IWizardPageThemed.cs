/*
 * Declares one parameterless callback, OnThemed, that a wizard page can implement.
 */
using System.Windows.Forms;

using SysaVo.ChartFX;

namespace SysaVo.ChartFX.Wizard {
	public interface IWizardPageThemed
	{
		void OnThemed();
	}
}
