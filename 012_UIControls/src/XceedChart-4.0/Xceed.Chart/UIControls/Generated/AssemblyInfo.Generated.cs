#pragma warning disable 1591

using System.Reflection;

[assembly: AssemblyTitle( "Xceed.Chart.UIControls" )]
[assembly: AssemblyDescription( "" )]
[assembly: AssemblyConfiguration( "" )]
[assembly: AssemblyCompany( "Xceed" )]
[assembly: AssemblyProduct( "Xceed.Chart_v4.0" )]
[assembly: AssemblyTrademark( "" )]
[assembly: AssemblyCulture( "" )]
[assembly: AssemblyVersion( "4.0.100.0" )]
[assembly: AssemblyFileVersion( "4.0.100.0" )]

#pragma warning restore 1591
