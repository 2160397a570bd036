using System;

// The other half of class b (b.cs): b.m(id) gives the text of a string id. The obfuscator's encrypted
// string table is not in the repository; the ids that AppEncrypt (MitaVios.cs) uses stand here in plain
// text, as its twin ralbeMex.AppEncryption spells them out.
static partial class b
{
    internal static String m(int id)
    {
        // The table is filled once, on the first call, and the lock covers both the fill and the
        // lookup. The fill sets loaded last.
        lock (cache)
        {
            if (!loaded)
            {
                cache[1434679098] = "Algorithm ID '";
                cache[1434679239] = "' not supported.";
                cache[1434679278] = "Un-known direction '";
                cache[1434679293] = "us-ascii";
                loaded = true;
            }

            String text;
            // An id that is not in the table leaves text null, so unknown ids return null and do
            // not throw.
            cache.TryGetValue(id, out text);
            return text;
        }
    }
}
