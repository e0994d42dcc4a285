/*
 * Declares the page flags and the contracts for a wizard page, a post-processing step and a
 * dependency-preparing compiler, all working against a Wizard.
 */
using System;
using System.Windows.Forms;

using SysaVo.ChartFX;

namespace SysaVo.ChartFX.Wizard {
  [Flags]
  public enum WizardPageFlags {
    None=0,
    /// <summary>
    /// Default equals None (0), and each other value is a single bit, so they combine with |.
    /// </summary>
    Default=None,
    DynamicPath=1,
    Last=2,
    PostProcess=4
  }

  public interface IWizardPage
  {
    void Load(Wizard wizard,PageInfo pageInfo);
    int Apply(Wizard wizard,int current);
    WizardPageFlags Flags { get; }
    Chart Chart { set; }
  }

  public interface IWizardPostProcess
  {
    void Apply(Wizard wizard);
  }

  public interface IWizardCompiler
  {
    void PrepareDependencies(Wizard wizard,PageInfo pageInfo);
  }
}
