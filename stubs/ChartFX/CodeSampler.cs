// A plain stand-in for the commercial chart engine: the code sampler of the wizard. It compiles
// snippets of code that set up a chart (C# or VB) into an assembly and runs them on a chart.
// Each snippet becomes a static method of class Sampler taking the chart as ObjectName.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using System.Text;

namespace SysaVo.ChartFX.Internal.Sampler
{
	public partial class CodeSampler
	{
		private const string ClassName = "Sampler";

		private readonly List<KeyValuePair<string, string>> m_methods = new List<KeyValuePair<string, string>>();
		private readonly StringCollection m_references = new StringCollection();
		private readonly StringCollection m_namespaces = new StringCollection();
		private readonly StringCollection m_errors = new StringCollection();

		public CodeSampler()
		{
			ObjectName = "chart1";
			GeneratedCode = "";
		}

		public string ObjectName { get; set; }
		public bool IsVBCode { get; set; }
		/// <summary>The file the assembly is written to.</summary>
		public string PathToAssembly { get; set; }
		/// <summary>The code of the last method run.</summary>
		public string GeneratedCode { get; private set; }

		public StringCollection ReferencedAssemblies
		{
			get { return m_references; }
		}

		public StringCollection UsedNameSpaces
		{
			get { return m_namespaces; }
		}

		/// <summary>The errors of the last compilation, one a line.</summary>
		public StringCollection CompilerErrors
		{
			get { return m_errors; }
		}

		public void AddMethod(string code, string name)
		{
			m_methods.Add(new KeyValuePair<string, string>(name, code ?? ""));
		}

		public void AddReferencedAssembly(string file)
		{
			if (!m_references.Contains(file))
				m_references.Add(file);
		}

		public void AddUsedNameSpaces(string name)
		{
			if (!m_namespaces.Contains(name))
				m_namespaces.Add(name);
		}

		private string MethodCode(string name, string code)
		{
			string chartType = typeof(Chart).FullName;
			if (IsVBCode)
				return "  Public Shared Sub " + name + "(ByVal " + ObjectName + " As " + chartType + ")\r\n" + code + "\r\n  End Sub\r\n";
			return "  public static void " + name + "(" + chartType + " " + ObjectName + ")\r\n  {\r\n" + code + "\r\n  }\r\n";
		}

		private string Source()
		{
			StringBuilder sb = new StringBuilder();
			foreach (string ns in m_namespaces)
				sb.Append(IsVBCode ? "Imports " + ns + "\r\n" : "using " + ns + ";\r\n");
			sb.Append(IsVBCode ? "Public Class " + ClassName + "\r\n" : "public class " + ClassName + "\r\n{\r\n");
			foreach (KeyValuePair<string, string> method in m_methods)
				sb.Append(MethodCode(method.Key, method.Value));
			sb.Append(IsVBCode ? "End Class\r\n" : "}\r\n");
			return sb.ToString();
		}

		/// <summary>Compiles every method into PathToAssembly; false with CompilerErrors on failure.</summary>
		public bool CreateAssembly()
		{
			m_errors.Clear();
			using (CodeDomProvider provider = CodeDomProvider.CreateProvider(IsVBCode ? "VisualBasic" : "CSharp"))
			{
				CompilerParameters parameters = new CompilerParameters();
				parameters.GenerateInMemory = false;
				parameters.OutputAssembly = PathToAssembly;
				parameters.ReferencedAssemblies.Add("System.dll");
				parameters.ReferencedAssemblies.Add("System.Drawing.dll");
				parameters.ReferencedAssemblies.Add("System.Windows.Forms.dll");
				parameters.ReferencedAssemblies.Add(typeof(Chart).Assembly.Location);
				foreach (string reference in m_references)
					if (!parameters.ReferencedAssemblies.Contains(reference))
						parameters.ReferencedAssemblies.Add(reference);
				CompilerResults results = provider.CompileAssemblyFromSource(parameters, Source());
				foreach (CompilerError error in results.Errors)
					if (!error.IsWarning)
						m_errors.Add(error.ToString());
				return m_errors.Count == 0;
			}
		}

		/// <summary>
		/// Runs a method of the assembly on a chart. Returns the chart, or null when the assembly
		/// or the method cannot be found.
		/// </summary>
		public object ExecuteMethod(Chart chart, string assemblyPath, string name)
		{
			GeneratedCode = "";
			foreach (KeyValuePair<string, string> method in m_methods)
				if (method.Key == name)
					GeneratedCode = method.Value;
			Assembly assembly = Assembly.Load(System.IO.File.ReadAllBytes(assemblyPath));
			Type type = assembly.GetType(ClassName);
			MethodInfo info = type == null ? null : type.GetMethod(name, BindingFlags.Public | BindingFlags.Static);
			if (info == null)
				return null;
			info.Invoke(null, new object[] { chart });
			return chart;
		}
	}
}
