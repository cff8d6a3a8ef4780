namespace SMS_Library
{
	/// <summary>
	/// What the device reported when CService connected.
	/// </summary>
	public class CDeviceInfo
	{
		internal string manufacturer = "";
		internal string model = "";
		internal string serialNo = "";
		internal string imsi = "";
		internal string swVersion = "";
		internal int batteryLevel;
		internal int signalLevel;

		public string Manufacturer { get { return manufacturer; } }
		public string Model { get { return model; } }
		public string SerialNo { get { return serialNo; } }
		public string Imsi { get { return imsi; } }
		public string SwVersion { get { return swVersion; } }
		public int BatteryLevel { get { return batteryLevel; } }
		public int SignalLevel { get { return signalLevel; } }
	}
}
