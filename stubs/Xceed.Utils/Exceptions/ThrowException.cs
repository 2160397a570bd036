// Stand-in for Xceed.Utils.Exceptions.ThrowException (Xceed.Utils.dll): only the member the project calls.
using System;

namespace Xceed.Utils.Exceptions
{
  public sealed class ThrowException
  {
    private ThrowException()
    {
    }

    public static void ThrowArgumentOutOfRangeException( string paramName, object actualValue, string message )
    {
      throw new ArgumentOutOfRangeException( paramName, actualValue, message );
    }
  }
}
