// Stand-in for IOEx's DriveListEx (a disk library that reads hard disk serial numbers): Load
// lists this machine's block devices from /sys/block with the serial number each one reports.
using System.Collections.Generic;
using System.IO;

namespace IOEx
{
    public class DriveInfoEx
    {
        public string SerialNumber { get; internal set; }
    }

    public class DriveListEx : List<DriveInfoEx>
    {
        public void Load()
        {
            Clear();
            if (!Directory.Exists("/sys/block")) return;
            string[] disks = Directory.GetDirectories("/sys/block");
            System.Array.Sort(disks);
            foreach (string disk in disks)
            {
                foreach (string f in new[] { Path.Combine(disk, "serial"), Path.Combine(disk, "device", "serial") })
                {
                    if (!File.Exists(f)) continue;
                    string serial = File.ReadAllText(f).Trim();
                    if (serial.Length > 0) { Add(new DriveInfoEx { SerialNumber = serial }); break; }
                }
            }
        }
    }
}
