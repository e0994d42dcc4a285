// A plain stand-in for the commercial chart engine: namespaces the program imports but takes
// nothing from. A namespace exists for a referencing project only when it holds a type, so each
// holds an empty internal one.

// The engine's namespace for its own galleries and for its sampler resources.
namespace SysaVo.ChartFX.Galleries { internal static partial class NamespaceMarker { } }
namespace SysaVo.ChartFX.Sampler.Resources { internal static partial class NamespaceMarker { } }

// The engine's older names, still imported by some files of the program.
namespace ChartFX.WinForms.Statistics { internal static partial class NamespaceMarker { } }
namespace ChartFX.Statistical.WinForms { internal static partial class NamespaceMarker { } }
namespace ChartFX.Data { internal static partial class NamespaceMarker { } }
namespace ChartFX.Borders { internal static partial class NamespaceMarker { } }
