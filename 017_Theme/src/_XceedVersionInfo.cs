/// <summary>
/// Holds version constants; Version appends the shared Build value to "1.0", and PublicKey reuses
/// the shared key.
/// </summary>
internal class _XceedVersionInfo
{
  public const string BaseVersion = "1.0";
  public const string Version = "1.0" + _XceedVersionInfoCommon.Build;
  public const string FrameworkVersion = "1.0.5000.0";
  public const string PublicKey = _XceedVersionInfoCommon.PublicKey ;
}
