// Stand-in for Xceed.Utils.Exceptions.ExceptionFilter (Xceed.Utils.dll): only the member the project calls.
using System;
using System.IO;

namespace Xceed.Utils.Exceptions
{
  public sealed class ExceptionFilter
  {
    private ExceptionFilter()
    {
    }

    // True for the exceptions a caller is meant to see as they are (bad arguments, bad state, I/O);
    // the others are wrapped by the caller into its own internal exception.
    public static bool IsPublicException( Exception exception )
    {
      return ( exception is ArgumentException )
        || ( exception is InvalidOperationException )
        || ( exception is NotSupportedException )
        || ( exception is IOException )
        || ( exception is OutOfMemoryException )
        || ( exception is System.Threading.ThreadAbortException );
    }
  }
}
