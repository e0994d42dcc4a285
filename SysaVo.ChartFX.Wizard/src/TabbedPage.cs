/*
 * Builds a wizard page that holds its own set of sub-pages behind a tab strip. Load reads the
 * sub-pages from the first child of the page's config element and builds the tab strip from their
 * titles. It then activates the first sub-page and places the strip on the wizard just above that
 * sub-page. Switching tabs asks the wizard to replace the old sub-page with the new one. Apply
 * removes the strip and applies only the sub-page that is open at that moment.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;

namespace SysaVo.ChartFX.Wizard
{
  public abstract class TabbedPage : IWizardPage
  {
    internal Wizard wizard;
    int m_activeTab = 0;

    TabControl m_tabControl;
    PageInfo.PageCollection m_tabs;

    void IWizardPage.Load (Wizard helper, PageInfo pi)
    {
      wizard = helper;

      XmlElement xPage = pi.configElement;
      m_tabs = new PageInfo.PageCollection ();
      if (xPage != null)
      {
        // The sub-page definitions are read from the child nodes of the config element's first
        // child.
        helper.LoadPageNodes (m_tabs, xPage.FirstChild.ChildNodes, null);
        // create the tab control
        string [] tabs = new string [m_tabs.Count];
        int index = 0;
        foreach (PageInfo child in m_tabs)
        {
          tabs [index] = child.Title;
          index++;
        }
        m_tabControl = new TabControl (tabs);
        m_tabControl.TabChanged += new EventHandler(OnTabChangedEvent);
      }

      // load the first tab
      helper.ActivatePage (m_tabs [m_activeTab], null);
      // layout the tab control
      {
        Control ctrl = m_tabs [m_activeTab].pageControl;
        {
          Point loc = ctrl.Location;
          // Places the strip 120 pixels in from the sub-page's left edge, with its bottom
          // overlapping the sub-page's top by one pixel. It is 140 pixels narrower than the
          // sub-page.
          m_tabControl.Location = new Point (loc.X + 120, loc.Y - m_tabControl.Height + 1);
          m_tabControl.Anchor = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
          m_tabControl.Width = ctrl.Width - 140;
          m_tabControl.Parent = helper;
          m_tabControl.Visible = true;
        }
      }
    }

    int IWizardPage.Apply (Wizard helper, int state)
    {
      RemoveTabControl ();
      // Only the open sub-page is applied, and its return value is ignored; the result is always
      // state + 1.
      IWizardPage page = m_tabs [m_activeTab].pageControl as IWizardPage;
      if (page != null)
        page.Apply (helper, state);
      return state + 1;
    }

    WizardPageFlags IWizardPage.Flags
    {
      get
      {
        return WizardPageFlags.None;
      }
    }

    Chart IWizardPage.Chart
    {
      set
      {
      }
    }

    void RemoveTabControl ()
    {
      if (m_tabControl != null)
      {
        wizard.Controls.Remove (m_tabControl);
        m_tabControl.Dispose();
        m_tabControl = null;
      }
    }

    void OnTabChangedEvent (object sender, EventArgs args)
    {
      // we have a new tab open
      int newTab = m_tabControl.ActivePage;
      // The previous page is passed before m_activeTab is updated, so the wizard still gets the
      // old index.
      wizard.ActivatePage (m_tabs [newTab], m_tabs [m_activeTab]);
      m_activeTab = newTab;
    }
  }

  /// <summary>
  /// These subclasses add nothing; they differ only in the config element that Load receives.
  /// </summary>
  public class VisualElementsTabbedPage : TabbedPage, IWizardPage
  {
  }

  public class MiscellaneousTabbedPage : TabbedPage, IWizardPage
  {
  }

  public class ExtensionsTabbedPage : TabbedPage, IWizardPage
  {
  }

  public class Extensions2TabbedPage : TabbedPage, IWizardPage
  {
  }
}
