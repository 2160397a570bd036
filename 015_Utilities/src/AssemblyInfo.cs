using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle( "Xceed.Compression.dll" )]
// Every class of this assembly is internal; the library's tests reach them.
[assembly: InternalsVisibleTo( "Xceed.Chart.Tests" )]
