/*
 * Static fields shared by the partial class: a reader, byte buffers, an offset, a loaded flag and
 * an int-keyed string cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.ExceptionServices;

static partial class b
{
    static BinaryReader reader;

    static byte[] bytes;

    static Int16 offsetKey;

    static bool loaded;

    static readonly Dictionary<int, String> cache = new Dictionary<int, String>(87);

    static byte[] keyBytes;
}
