// Writes the plainest resources a form's .resx needs (README, "Resources"), run under Mono:
//   mcs tools/ResxPlaceholders.cs -r:System.Windows.Forms -r:System.Drawing -out:/tmp/rp.exe
//   mono /tmp/rp.exe stream <key> <count> <width> <height> [<colour>,...]
//                                                             prints a <data> element: an ImageList.ImageStream of <count> blank
//                                                             images, filled in turn with the colours named (else transparent:
//                                                             Mono's 8-bit ImageList shows a transparent image as black)
//   mono /tmp/rp.exe png <width> <height> <file>              writes a blank (transparent) .png
// Mono's ImageList cannot hand out a serializable ImageListStreamer (its ImageSize is never set), so the
// streamer is built here with its image array and size filled in, then binary-formatted as the .resx expects.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

internal static class ResxPlaceholders
{
    private static int Main(string[] args)
    {
        if ((args.Length == 5 || args.Length == 6) && args[0] == "stream")
        {
            int count = int.Parse(args[2]);
            Size size = new Size(int.Parse(args[3]), int.Parse(args[4]));
            Image[] images = new Image[count];
            string[] colours = args.Length == 6 ? args[5].Split(',') : new string[0];
            for (int i = 0; i < count; i++)
            {
                Bitmap image = new Bitmap(size.Width, size.Height);
                if (colours.Length > 0)
                {
                    using (Graphics g = Graphics.FromImage(image))
                    {
                        g.Clear(Color.FromName(colours[i % colours.Length]));
                    }
                }
                images[i] = image;
            }

            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            Type type = typeof(ImageListStreamer);
            object streamer = type.GetConstructor(flags, null, new Type[] { typeof(ImageList.ImageCollection) }, null).Invoke(new object[] { null });
            type.GetField("images", flags).SetValue(streamer, images);
            type.GetField("image_size", flags).SetValue(streamer, size);
            type.GetField("back_color", flags).SetValue(streamer, Color.Transparent);

            MemoryStream data = new MemoryStream();
            new BinaryFormatter().Serialize(data, streamer);
            Console.WriteLine("  <data name=\"" + args[1] + "\" mimetype=\"application/x-microsoft.net.object.binary.base64\">");
            Console.WriteLine("    <value>" + Convert.ToBase64String(data.ToArray()) + "</value>");
            Console.WriteLine("  </data>");
            return 0;
        }
        if (args.Length == 4 && args[0] == "png")
        {
            new Bitmap(int.Parse(args[1]), int.Parse(args[2])).Save(args[3], ImageFormat.Png);
            return 0;
        }
        Console.Error.WriteLine("usage: stream <key> <count> <width> <height> | png <width> <height> <file>");
        return 1;
    }
}
