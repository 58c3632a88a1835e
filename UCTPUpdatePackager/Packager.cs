using System;
using System.Collections;
using System.IO;
using UCTPUpdatePackager.Controls;

namespace UCTPUpdatePackager
{
  /// <summary>
  /// The packager's start: builds a tray firmware update (.tpu) from an Intel HEX file, for the
  /// tray's controller, a PIC18F452 (device id word 0x0420).
  ///   UCTPUpdatePackager.exe firmware.hex update.tpu
  /// </summary>
  internal class Packager
  {
    private static int Main(string[] args)
    {
      if (args.Length != 2)
      {
        Console.Error.WriteLine("usage: UCTPUpdatePackager firmware.hex update.tpu");
        return 2;
      }
      // UCTP1Update reads each record of the image as ':' and the record's bytes
      MemoryStream image = new MemoryStream();
      foreach (string line in File.ReadAllLines(args[0]))
      {
        string record = line.Trim();
        if (!record.StartsWith(":"))
          continue;
        image.WriteByte((byte) ':');
        for (int i = 1; i + 1 < record.Length; i += 2)
          image.WriteByte(Convert.ToByte(record.Substring(i, 2), 16));
      }
      PicConfiguration pic = new PicConfiguration();
      pic.DeviceName = "PIC18F452";
      pic.DeviceId = 0x0420 / 32;
      pic.DeviceType = 1;
      pic.WriteBlock = 8;
      pic.EraseBlock = 64;
      pic.BytesPerAddress = 1;
      pic.PmRangeLow = 0;
      pic.PmRangeHigh = 0x7FFF;
      pic.EERangeLow = 0;
      pic.EERangeHigh = 0xFF;
      pic.UsRangeLow = 0x200000;
      pic.UsRangeHigh = 0x200007;
      pic.CfgRangeLow = 0x300000;
      pic.CfgRangeHigh = 0x30000D;
      ArrayList pics = new ArrayList();
      pics.Add(pic);
      return new UCTP1Update().BuildUpdate(args[1], pics, image) ? 0 : 1;
    }
  }
}
