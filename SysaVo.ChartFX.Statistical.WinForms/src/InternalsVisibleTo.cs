using System.Runtime.CompilerServices;

// The tests compute the extension's statistics directly, without attaching it to a chart.
[assembly: InternalsVisibleTo("CyriRel.Tests")]
