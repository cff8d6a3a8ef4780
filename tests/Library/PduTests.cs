using System;
using SMS_Library;
using Xunit;

namespace Tests.Library
{
    public class PduTests
    {
        const string To = "0C91198967452301";   // +919876543210

        [Fact]
        public void SevenBitMessageGivesTheSubmitPdu()
        {
            COutgoingMessage msg = new COutgoingMessage("+919876543210", "hello", false);
            Assert.Equal("001100" + To + "0000FF05E8329BFD06", msg.GetPDU("", 0, 0));
            // A null SMSC number writes no SMSC field; a number without "+" is national (81).
            msg = new COutgoingMessage("9876543210", "hello", false);
            Assert.Equal("11000A8189674523010000FF05E8329BFD06", msg.GetPDU(null, 0, 0));
        }

        [Theory]
        [InlineData(CMessage.MessageEncoding.Enc7Bit, true, "10", "02C834")]
        [InlineData(CMessage.MessageEncoding.Enc8Bit, false, "04", "024869")]
        [InlineData(CMessage.MessageEncoding.EncUcs2, false, "08", "0403A900E9")]
        [InlineData(CMessage.MessageEncoding.EncUcs2, true, "18", "0403A900E9")]
        public void EncodingAndFlashSetTheCodingSchemeAndData(CMessage.MessageEncoding encoding, bool flash, string dcs, string data)
        {
            string text = encoding == CMessage.MessageEncoding.EncUcs2 ? "Ωé" : "Hi";
            COutgoingMessage msg = new COutgoingMessage("+919876543210", text, flash);
            msg.Encoding = encoding;
            Assert.Equal("001100" + To + "00" + dcs + "FF" + data, msg.GetPDU("", 0, 0));
        }

        [Theory]
        [InlineData(8, "5F")]
        [InlineData(18, "9B")]
        [InlineData(48, "A8")]
        [InlineData(1000, "C5")]
        [InlineData(-1, "FF")]
        public void ValidityPeriodInHoursGivesTheRelativeByte(int hours, string expected)
        {
            COutgoingMessage msg = new COutgoingMessage("+919876543210", "hello", false);
            msg.ValidityPeriod = hours;
            msg.StatusReport = true;
            Assert.Equal("003100" + To + "0000" + expected + "05E8329BFD06", msg.GetPDU("", 0, 0));
        }

        [Fact]
        public void LongMessageIsSplitWithConcatenationHeaders()
        {
            COutgoingMessage msg = new COutgoingMessage("+919876543210", new string('a', 200), false);
            Assert.Equal(2, msg.GetNoOfParts());
            string part1 = msg.GetPDU("+12345678901", 0x1F, 1);
            string part2 = msg.GetPDU("+12345678901", 0x1F, 2);
            // SMSC 07 91 ..., UDH present (51), then UDL in septets: 152 + 8 header septets = A0.
            Assert.StartsWith("07912143658709F1" + "5100" + To + "0000FF" + "A0" + "060804001F0201", part1);
            Assert.StartsWith("07912143658709F1" + "5100" + To + "0000FF" + "38" + "060804001F0202", part2);
            Assert.Equal(152 * 7 / 8, (part1.Length - part1.IndexOf("060804001F0201") - 14) / 2);

            // With ports the header takes 8 septets of a single part and 16 of each split one.
            msg = new COutgoingMessage("+919876543210", new string('a', 155), false) { SrcPort = 1, DstPort = 2 };
            Assert.True(msg.IsBig());
            msg.Text = new string('a', 300);
            Assert.Equal(3, msg.GetNoOfParts());
            Assert.Contains("0C050400020001" + "080400010303", msg.GetPDU("", 1, 3));
        }

        [Fact]
        public void WapServiceIndicationCarriesPortsAndTheEncodedUrl()
        {
            CWapSIMessage msg = new CWapSIMessage("+919876543210", new Uri("http://www.example.com/x"), "Hi");
            string si = "25060803AE81EAAF82B48401056A0045C6" + "0D" + "03" + "6578616D706C65008503" + "78" + "00050103" + "4869" + "000101";
            Assert.Equal("005100" + To + "0014FF" + "2E" + "0605040B8423F0" + si, msg.GetPDU("", 0, 0));
            // The signal is the action (signal-none 05 .. delete 09); dates go as opaque created (0A)
            // and si-expires (10), trailing zero octets left out.
            msg = new CWapSIMessage("+919876543210", new Uri("http://www.example.com/x"), new DateTime(2026, 12, 14, 10, 30, 0, DateTimeKind.Utc),
                new DateTime(2027, 1, 1, 0, 0, 0, DateTimeKind.Utc), CWapSIMessage.Signals.Delete, "Hi");
            Assert.Contains("78" + "00" + "09" + "0AC3062026121410" + "30" + "10C30420270101" + "0103" + "4869", msg.GetPDU("", 0, 0));
        }

        [Theory]
        // SMSC, first octet 04, sender +91987654321, 7-bit, 2012-03-22 13:20:51, "hello".
        [InlineData("07911326040000F0040B911989674523F10000213022310215000" + "5E8329BFD06", "+91987654321", "hello")]
        // No SMSC, alphanumeric sender "Info", UCS2 behind a concatenation header (first octet 44).
        [InlineData("004407D0" + "49B7F90D" + "0008213022310215000" + "A" + "050003010201" + "03A900E9", "Info", "Ωé")]
        // 7-bit behind a 6-octet header: one fill bit, text starts at septet 7.
        [InlineData("00440B911989674523F10000213022310215000" + "C" + "050003010201" + "D06536FB0D", "+91987654321", "hello")]
        public void DeliverPduIsDecoded(string pdu, string originator, string text)
        {
            CIncomingMessage msg = new CIncomingMessage(pdu + "\r\n", 3, "SM");
            Assert.Equal(originator, msg.originator);
            Assert.Equal(text, msg.Text);
            Assert.Equal(new DateTime(2012, 3, 22, 13, 20, 51), msg.date);
        }
    }
}
