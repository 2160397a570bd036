using System.Reflection;

[assembly: AssemblyDefaultAlias("Xceed.UI.WindowsXP.Silver.dll")]
[assembly: AssemblyInformationalVersion(_XceedVersionInfo.BaseVersion + _XceedVersionInfoCommon.Build)]
[assembly: AssemblyCompany("Xceed Software Inc.")]
[assembly: AssemblyCopyright("Copyright © Xceed Software Inc.  2002-2008")]
[assembly: AssemblyTrademark("Xceed is a trademark of Xceed Software Inc.")]

#if !FX1_0 && !NETCF10
  #if !SILVERLIGHT
    [assembly: System.Runtime.InteropServices.ComVisible(false)]
  #endif
#endif

#if !XCEEDAPP && !DIAGRAM
  #if !NETCF10
    #if BCL20 || BCL20CF || BCL11 || BCL11CF || BCL10CF
      [assembly: System.CLSCompliant(true)]
    #endif
  #endif
#endif

#if !XCEEDAPP && !SAMPLE && !SAMPLESVC
  #if SILVERLIGHT_1_0
  #else
    #if FX1_0 || NETCF10
[assembly: AssemblyDelaySign(true)]
[assembly: AssemblyKeyFile("Xceed.snk")]
    #else
      #if !SILVERLIGHT
[assembly: AssemblyDelaySign(true)]
[assembly: AssemblyKeyFile("Xceed.snk")]
      #endif
    #endif
  #endif
#endif

#if SILVERLIGHT
internal class _XceedVersionInfoCommon
{
	public const string Build         = ".5412.0";
}
#else
internal class _XceedVersionInfoCommon
{
	public const string Build         = ".5412.0";
	public const string PublicKey	  = "002400000480000094000000060200000024000052534131000400000100010071E9D3E8FB4B521B04EA8F76D94C5FE657793FF51E88DD9DD1AD6D056525454770A74B63478A1B63ED2AD979E65BEE25DE44BA686242CE430F0C7DF1475C18BEB5467555F740961A969E5E411CA4567C73B471F32815041356C9A106309D46EF9F232CB4BB0B0746475B5DB8CE1D4FCF17D99A80A0F7205DFD03D43B109583C2";
}
#endif
