using System;
using System.Security;
using System.Resources;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly:AssemblyTitle("Xceed.Chart.Graphics2D.dll")]
#if XCEED_CHART
[assembly:AssemblyDescription("Xceed Chart for .NET is an add-on for Xceed Smart UI for .NET.  It is more than a simple chart: it's a full reporting system that allows users to easily understand their data.  You can analyze your data, create multiple charts, and create reports using charts as a visual indicator, and even export to PDFs.~Xceed Chart supercharges your .NET applications users' understanding of data.")]
#else
[assembly:AssemblyDescription("Xceed Grid Tools provides an assortment of visual components for .NET Forms applications that allow you to quickly visualize your data. One component, Xceed Smart Grid for .NET, allows sorting, grouping and filtering of tabular data with a collapsible tree and can easily be incorporated into your .NET Form application. The other component, Xceed Scheduler for .NET, allows users to quickly visualize scheduling data efficiently and is easy to integrate into your .NET Form application.")]
#endif
[assembly:AssemblyCompany("Xceed Software Inc.")]
[assembly:AssemblyProduct("Xceed Chart for .NET")]
[assembly:AssemblyCopyright("Copyright (c) 2002-2008 Xceed Software Inc.")]
[assembly:AssemblyTrademark("Xceed, Xceed Chart for .NET, Xceed Gantt for .NET")]
[assembly:AssemblyCulture("")]
[assembly:AssemblyConfiguration("")]
[assembly:AssemblyDefaultAlias("Xceed.Chart.Graphics2D.dll")]

[assembly:AssemblyInformationalVersion("4.0.5412.0")]

[assembly:CLSCompliant(true)]
[assembly:ComVisible(false)]
[assembly:SecurityTransparent]
[assembly:AssemblyVersion("4.0.100.0")]
