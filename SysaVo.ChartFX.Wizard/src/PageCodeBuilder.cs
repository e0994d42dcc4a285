/*
 * Turns per-method code snippets from a page's XML configuration into one compiled assembly
 * through a CodeSampler, runs those methods against charts, and renders each method's chart into a
 * resource file of preview pictures. CompileMethods names the page from the wizard and rebuilds
 * the DLL only when no file exists at AssemblyPath; otherwise it only records method names and
 * their data files. MethodNames and m_aDataFiles are parallel lists, so index i of both belongs to
 * one method. BasePath has to be set first, since every path here builds on it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;
using System.Windows;
using System.Windows.Forms;
using System.Xml;

using SysaVo.ChartFX;
using SysaVo.ChartFX.Internal.Sampler;

namespace SysaVo.ChartFX.Wizard {
  /// <summary>
  /// Bit flags read by WizardPanel: None suppresses every border, and Auto draws left and top and
  /// adds right or bottom only away from the parent's edge.
  /// </summary>
  [Flags]
  public enum BorderTypes {
    Left=1,
    Right=2,
    Top=4,
    Bottom=8,
    Auto=16,
    Round=32,
    None=64
  }

  public enum ColorStyle {
    Default,
    Transparent,
    Light75,
    Light50,
    Dark50,
    Dark75
  }

  class PageCodeBuilder
  {
    string m_strWizPath=null;            // Wizard path
    string m_strClass=null;              // Page name
    string m_strResFile=null;            // Resource filename

    /// <summary>
    /// Parallel to m_aDataFiles: both get one entry per method, in the same order.
    /// </summary>
    public ArrayList MethodNames=null;   // Method names
    ArrayList m_aDataFiles=null;         // Data files

    CodeSampler m_csSampler=null;		 // CodeSampler Object
    /// <summary>
    /// Set by CreateSampler and cleared by CreateAssembly and Reset; while true, later ParseXMLCode
    /// calls add to the current sampler instead of starting a new one.
    /// </summary>
    bool m_bAssemblyCompleted = false;

    public PageCodeBuilder() {
      MethodNames = new ArrayList();
      m_aDataFiles = new ArrayList();
      m_csSampler = new CodeSampler();
    }

    public string BasePath {
      get {
        return m_strWizPath;
      }
      set {
        m_strWizPath = value;
      }
    }

    public string AssemblyPath {
      get {
        return Path.Combine(m_strWizPath,m_strClass) + ".dll";
      }
    }

    public void Reset()
    {
      MethodNames.Clear();
      m_aDataFiles.Clear();
      m_csSampler = new CodeSampler();
      m_strWizPath = null;
      m_bAssemblyCompleted = false;
    }

    /// <summary>
    /// Walks one level of XML nodes and routes each recognised element into the sampler or into the
    /// ref outputs, ignoring unknown names; References and NameSpaces lists are read only when
    /// isReadCode is true, and duplicate entries are skipped.
    /// </summary>
    private void ParseXML(XmlNodeList nodes,ref CodeSampler cs,bool isReadCode,ref bool isVBCode,ref string codeCtrl,ref string codeData,ref string initializeFile)
    {
      string strFile;

      foreach (XmlNode node in nodes)
      {
        switch(node.Name)
        {
          case "Language":
            if(node.Attributes.GetNamedItem("Value").Value != "C#")
            {
              isVBCode = true;
            }
            break;

          case "Reference":
            strFile = node.Attributes.GetNamedItem("Value").Value;
            // Chart assemblies are prefixed with BasePath by plain concatenation, so the base path
            // needs its trailing separator.
            if(strFile.IndexOf("ChartFX") != -1)
            {
              strFile = m_strWizPath+strFile;
             }
            cs.AddReferencedAssembly(strFile);
            break;

          case "References":
            if(node.FirstChild.Name == "Reference" && isReadCode)
            {
              XmlNodeList nodeChildLst = node.ChildNodes;
              string strReference=null;
              foreach (XmlNode nodeReference in nodeChildLst)
              {
                strReference = nodeReference.Attributes.GetNamedItem("Value").Value;
                if(strReference.IndexOf("ChartFX") != -1)
                {
                  strReference = m_strWizPath+strReference;
                }
                if(!cs.ReferencedAssemblies.Contains(strReference))
                {
                  cs.ReferencedAssemblies.Add(strReference);
                }
              }
            }
            break;

          case "NameSpaces":
            if(node.FirstChild.Name == "NameSpace" && isReadCode)
            {
              XmlNodeList nodeChildLst = node.ChildNodes;
              string strNameSpace=null;
              foreach (XmlNode ns in nodeChildLst)
              {
                strNameSpace = ns.Attributes.GetNamedItem("Value").Value;
                if(!cs.UsedNameSpaces.Contains(strNameSpace))
                {
                  cs.UsedNameSpaces.Add(strNameSpace);
                }
              }
            }
            break;

          case "NameSpace":
            string strNS = node.Attributes.GetNamedItem("Value").Value;
            cs.AddUsedNameSpaces(strNS);
            break;

          case "ToolTip":
            codeData = node.Attributes.GetNamedItem("Text").Value;
            break;

          case "Initialize":
            initializeFile = node.Attributes.GetNamedItem("DataFile").Value;
            break;

          case "Code":
            cs.ObjectName = node.Attributes.GetNamedItem("ObjectName").Value;
            codeCtrl = node.InnerText;
            break;
        }
      }
    }

    /// <summary>
    /// Discards any previous sampler and starts one bound to AssemblyPath; setting the flag keeps
    /// later methods of the same build from replacing it.
    /// </summary>
    private void CreateSampler(bool isVBCode)
    {
      if(m_csSampler != null)
      {
        m_csSampler = null;
      }
      m_csSampler = new CodeSampler();
      m_csSampler.PathToAssembly = AssemblyPath;
      m_csSampler.IsVBCode = isVBCode;
      m_bAssemblyCompleted = true;
    }

    private bool CreateAssembly()
    {
      bool isBool = false;
      if(m_csSampler==null)
      {
        return false;
      }
      isBool = m_csSampler.CreateAssembly();
      m_bAssemblyCompleted = false;
      return isBool;
    }

    /// <summary>
    /// Returns true only when the method ran with a non-null result and no compiler errors;
    /// strGenCode gets the generated code with each error appended on its own line. The design data
    /// file is applied whatever the outcome.
    /// </summary>
    public bool RunMethod(ref Chart ch,ref string strGenCode,string fn)
    {
      bool m_bRet = false;
      if(m_csSampler == null)
      {
        return false;
      }
      if(m_csSampler.ExecuteMethod(ch,AssemblyPath,fn) != null)
      {
        strGenCode = m_csSampler.GeneratedCode;
        if(m_csSampler.CompilerErrors.Count > 0)
        {
          foreach(string strErr in m_csSampler.CompilerErrors)
          {
            strGenCode = strGenCode + "\r\n";
            strGenCode = strGenCode + strErr;
          }
        }
        else
        {
          m_bRet = true;
        }
      }
      SetDesignDataFile(ref ch,fn);
      return m_bRet;
    }

    /// <summary>
    /// Looks fn up in MethodNames and reads the same index of m_aDataFiles; a missing method or
    /// empty data file leaves DesignTimeData unchanged.
    /// </summary>
    private void SetDesignDataFile(ref Chart ch,string fn)
    {
      int index = MethodNames.IndexOf(fn);
      if(index != -1)
      {
        string strFile = (string)m_aDataFiles[index];
        if(strFile != null && strFile.Length > 0)
        {
          ch.DesignTimeData = Path.Combine(m_strWizPath,strFile);
        }
      }
    }

    /// <summary>
    /// Records the method named fn from the config's Code element and, when bCreateAssembly is
    /// true, also queues its body in the sampler. Returns false only without a sampler.
    /// </summary>
    bool ParseXMLCode(XmlElement xe,string fn,bool bCreateAssembly)
    {
      if(m_csSampler == null)
      {
        return false;
      }
      bool isVBCode = false;
      XmlNode xnode = xe["Code"][fn];
      string strIninFn=null;
      string strFunc=null;
      string strDataFileOut=null;
      if(xnode != null)
      {
        // By argument order the Code text lands in strFunc, the ToolTip text in strIninFn and the
        // Initialize DataFile in strDataFileOut, which becomes this method's design data file.
        ParseXML(xnode.ChildNodes,ref m_csSampler,bCreateAssembly,ref isVBCode,ref strFunc,ref strIninFn,ref strDataFileOut);
      }
      if(bCreateAssembly)
      {
        // First method of a build: the new sampler takes VB or C# from this method's Language node
        // alone, and the config's shared References and NameSpaces are loaded once.
        if(m_bAssemblyCompleted == false)
        {
          CreateSampler(isVBCode);
          MethodNames.Clear();
          m_aDataFiles.Clear();
          ParseXML(xe.GetElementsByTagName("References").Item(0).ChildNodes,ref m_csSampler,true,ref isVBCode,ref strFunc,ref strIninFn,ref strDataFileOut);
          ParseXML(xe.GetElementsByTagName("NameSpaces").Item(0).ChildNodes,ref m_csSampler,true,ref isVBCode,ref strFunc,ref strIninFn,ref strDataFileOut);
        }
        // A method already listed is not added again, which keeps the two lists aligned.
        if(!(MethodNames.Contains(fn)) && xnode != null)
        {
          m_csSampler.AddMethod(strFunc,fn);
          MethodNames.Add(fn);
          m_aDataFiles.Add(strDataFileOut);
        }
      }
      else if(xnode != null && !(MethodNames.Contains(fn)))
      {
        MethodNames.Add(fn);
        m_aDataFiles.Add(strDataFileOut);
      }
      return true;
    }

    Chart ChartInstance(Wizard wizard)
    {
      Chart ch = wizard.CreateChart();
      ch.Location = new Point(424,80);
      ch.Size = new Size(400,300);
      return ch;
    }

    /// <summary>
    /// Each TYPE child of funcs holds elements whose FUNC attribute names a method. Example: with
    /// the DLL already on disk, m_bForceCreate stays false, every method is only recorded and the
    /// result is true; otherwise it is whatever CreateAssembly returns.
    /// </summary>
    public bool CompileMethods(XmlNodeList funcs,XmlElement cfgRoot,Wizard wiz)
    {
      m_strClass = wiz.GetUniquePageName(cfgRoot);
      bool m_bForceCreate=false;
      if(!File.Exists(AssemblyPath))
      {
        m_bForceCreate = true;
      }
      foreach(XmlNode type in funcs)
      {
        if(type.Name == "TYPE" && type.HasChildNodes)
        {
          XmlNodeList typeFuncs = type.ChildNodes;
          foreach(XmlNode func in typeFuncs)
          {
            if(func.NodeType == XmlNodeType.Element)
            {
              ParseXMLCode(cfgRoot,func.Attributes.GetNamedItem("FUNC").Value,m_bForceCreate);
            }
          }
        }
      }
      if(m_bForceCreate)
      {
        return CreateAssembly();
      }
      return true;
    }

    /// <summary>
    /// Always returns true and always assigns rs: an existing resource file is reused as it is,
    /// otherwise each FUNC method runs on a new chart and its picture goes into a new file.
    /// </summary>
    public bool ExportResources(XmlNodeList funcs,XmlElement cfgRoot,out ResourceSet rs,Wizard wiz)
    {
      m_strResFile = wiz.GetUniquePageName(cfgRoot) + ".Resources";
      string strResFile = Path.Combine(m_strWizPath,m_strResFile);
      if(File.Exists(strResFile))
      {
        rs = new ResourceSet(Path.Combine(wiz.WizardPath,m_strResFile));
        return true;
      }
      IResourceWriter rsw = null;
      rsw = new ResourceWriter(strResFile);
      wiz.ClearPageState();
      foreach(XmlNode type in funcs)
      {
        if(type.Name == "TYPE" && type.HasChildNodes)
        {
          XmlNodeList typeFuncs = type.ChildNodes;
          foreach(XmlNode func in typeFuncs)
          {
            if(func.NodeType == XmlNodeType.Element)
            {
              string strPlaceHolder = null;
              Chart ch = ChartInstance(wiz);
              string strCode = func.Attributes.GetNamedItem("FUNC").Value;
              // Any exception from the method is swallowed, so the preview shows whatever the
              // chart holds at that point.
              try
              {
                RunMethod(ref ch,ref strPlaceHolder,strCode);
              }
              catch
              {
              }
              ch.BackColor = Color.White;
              ch.BorderObject = new DefaultBorder(BorderType.None);
              ch.Palette = "Default.Windows";
              string strFn = strCode + ".bmp";
              MemoryStream result = new MemoryStream();
              // Each preview is stored as a picture (see Wizard.ChartPicture) under the method name plus ".bmp".
              ch.Export(FileFormat.Metafile,result);
              // Rewinds so ChartPicture reads the exported metafile from its start.
              result.Seek(0,SeekOrigin.Begin);
              Image m = Wizard.ChartPicture(ch,result);
              rsw.AddResource(strFn,m);
              wiz.ClearPageState();
            }
          }
        }
        wiz.ClearPageState();
      }
      rsw.Generate();
      wiz.ClearPageState();
      rsw.Close();
      rs = new ResourceSet(Path.Combine(wiz.WizardPath,m_strResFile));
      wiz.ClearPageState();
      return true;
    }
  }
}
