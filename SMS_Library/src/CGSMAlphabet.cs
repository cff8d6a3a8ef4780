namespace SMS_Library
{
	/// <summary>
	/// The GSM 03.38 default alphabet: one septet per character, or the escape 0x1B and a code
	/// from the extension table. Characters outside both tables become '?'.
	/// </summary>
	internal class CGSMAlphabet
	{
		const char ESC = '\u001B';
		const string Basic = "@£$¥èéùìòÇ\nØø\rÅåΔ_ΦΓΛΩΠΨΣΘΞ\u001BÆæßÉ !\"#¤%&'()*+,-./0123456789:;<=>?" +
			"¡ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÑÜ§¿abcdefghijklmnopqrstuvwxyzäöñüà";
		const string Extension = "\f^{}\\[~]|€";
		static readonly byte[] ExtensionCodes = { 0x0A, 0x14, 0x28, 0x29, 0x2F, 0x3C, 0x3D, 0x3E, 0x40, 0x65 };

		/// <summary>
		/// Writes the septets of text into dst and returns how many were written.
		/// </summary>
		internal static int StringToBytes(string text, byte[] dst)
		{
			int n = 0;
			foreach (char c in text)
			{
				int code = Basic.IndexOf(c);
				int ext = Extension.IndexOf(c);
				if (code >= 0 && c != ESC)
					dst[n++] = (byte)code;
				else if (ext >= 0)
				{
					dst[n++] = (byte)ESC;
					dst[n++] = ExtensionCodes[ext];
				}
				else
					dst[n++] = (byte)'?';
			}
			return n;
		}

		/// <summary>
		/// The reverse of StringToBytes for the first length septets of src.
		/// </summary>
		internal static string BytesToString(byte[] src, int length)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < length; i++)
			{
				if (src[i] == ESC && i + 1 < length)
				{
					int ext = System.Array.IndexOf(ExtensionCodes, src[++i]);
					sb.Append(ext >= 0 ? Extension[ext] : ' ');
				}
				else
					sb.Append(Basic[src[i] & 0x7F]);
			}
			return sb.ToString();
		}
	}
}
