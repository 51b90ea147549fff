using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Text;

namespace Calsaria.Support.IO
{
    /// <summary>
    ///  Modbus.cs
    ///  =========
    ///
    ///  This class handles the various details of the Modbus format.
    ///  Ascii and RTU are supported.
    /// </summary>
    public class Modbus
    {
        /// <summary>
        /// Tag passed to every log call from this class.
        /// </summary>
        private const string LogName = "Modbus";

        /// <summary>
        /// Gets or sets the amount of time to wait between messages while in RTU mode
        /// </summary>
        public static TimeSpan RtuDelayTime = TimeSpan.FromMilliseconds(50.0);

        /// <summary>
        /// Gets or sets the string to send at the beginning of each ASCII message
        /// </summary>
        public static string AsciiStart = ":";
        
        /// <summary>
        /// Gets or sets the strings to send at the end of each ASCII message
        /// </summary>
        public static string AsciiStop = "\r\n";

        /// <summary>
        /// Contains the Modbus frame format types
        /// </summary>
        public enum FrameFormat
        {
            RTU,

            ASCII,

            TCP
        }

        /// <summary>
        /// Contains the Modbus commands
        /// </summary>
        public enum Function : byte
        {
            ReadCoils = 0x01,

            ReadDiscreteInputs = 0x02,

            ReadHoldingRegisters = 0x03,

            ReadInputRegisters = 0x04,

            WriteSingleCoil = 0x05,

            WriteSingleRegister = 0x06,
        }

        /// <summary>
        /// The serial port used for communication
        /// </summary>
        private readonly SerialPort _serialPort;
        
        /// <summary>
        /// The FrameFormat used in the communications
        /// </summary>
        private readonly FrameFormat _frameFormat;

        /// <summary>
        /// The CRC16 calculator
        /// </summary>
        private readonly Crc16 _crc16;

        /// <summary>
        /// Gets the address of the device to communicate with
        /// </summary>
        private readonly byte _deviceAddress;

        /// <summary>
        /// Gets whether the serial port is open
        /// </summary>
        public bool IsOpen => _serialPort.IsOpen;

        /// <summary>
        /// The last time an RTU message was sent
        /// </summary>
        private DateTime _lastRtuMessageTime = DateTime.Now;

        /// <summary>
        /// Constructs a new Modbus class
        /// </summary>
        /// <param name="serialPort">The serial port to communicate with</param>
        /// <param name="frameFormat">The frame format to use</param>
        /// <param name="deviceAddress">The device address to communicate with</param>
        public Modbus(SerialPort serialPort, FrameFormat frameFormat, byte deviceAddress)
        {
            I("Instantiating Modbus class new Modbus( {0}, {1}, {2} )", serialPort, frameFormat, deviceAddress);
            _serialPort = serialPort;
            _frameFormat = frameFormat;
            _crc16 = new Crc16(Crc16.InitialCrcValues.Modbus);
            _deviceAddress = deviceAddress;

            // Checked after the fields are assigned, so the log line above runs even when this
            // throws.
            if (_serialPort == null)
                throw new ArgumentNullException("serialPort", "Serial port may not be null");

            if (_frameFormat == FrameFormat.TCP)
                throw new ArgumentException("TCP is not supported, use RTC or ACSII ( or write the TCP part )", "frameFormat");
        }

        public void Open()
        {
            I("Open()");
            _serialPort.Open();
        }

        public void Close()
        {
            I("Close()");
            _serialPort.Close();
        }

        /// <summary>
        /// Sends an RTU frame
        /// </summary>
        /// <param name="deviceAddress">The address of the device to communicate with</param>
        /// <param name="function">The function to call</param>
        /// <param name="data">The data to send</param>
        private void SendRtuMessage(byte deviceAddress, byte function, params ushort[] data)
        {
            var bytes = new byte[data.Length * 2];
            for (var i = 0; i < data.Length; i++)
            {
                var b = BigEndianBitConverter.GetBytes(data[i]);
                Array.Copy(b, 0, bytes, i * 2, 2);
            }

            SendRtuMessage(deviceAddress, function, bytes);
        }

        /// <summary>
        /// Sends an RTU frame
        /// </summary>
        /// <param name="deviceAddress">The address of the device to communicate with</param>
        /// <param name="function">The function to call</param>
        /// <param name="data">The data to send</param>
        private void SendRtuMessage(byte deviceAddress, byte function, params byte[] data)
        {
            var frame = new byte[data.Length + 4];
            frame[0] = deviceAddress;
            frame[1] = function;
            Array.Copy(data, 0, frame, 2, data.Length);

            // The CRC is placed little-endian (low byte first) as RTU requires, unlike the
            // big-endian data words; the checksum covers address, function and data but not its
            // own two bytes.
            var crcBytes = BitConverter.GetBytes(_crc16.CalculateChecksum(frame, frame.Length - 2));
            Array.Copy(crcBytes, 0, frame, frame.Length - 2, 2);

            // As per spec, if it has not been long enough since the last message, wait a moment until sending data
            var sinceLastRtuMessage = DateTime.Now - _lastRtuMessageTime;
            if (sinceLastRtuMessage < RtuDelayTime)
                System.Threading.Thread.Sleep(RtuDelayTime - sinceLastRtuMessage);

            _serialPort.Write(frame, 0, frame.Length);

            // Waits until the driver buffer drains so the inter-message delay is measured from the
            // end of transmission, not from when the write was queued.
            while (_serialPort.BytesToWrite > 0)
                System.Threading.Thread.Sleep(0);

            _lastRtuMessageTime = DateTime.Now;
        }

        /// <summary>
        /// Received an RTU message and returns the contents of the packet on success.
        /// Returns null on failure.
        /// </summary>
        /// <returns>Received RTU message</returns>
        private byte[] ReceiveRtuMessage()
        {
            _serialPort.ReadTimeout = 100;
            var receivedData = new List<byte>();

            try
            {
                // A reply ends only when 100 ms pass with no new byte, so the timeout exception is
                // the normal exit from this loop.
                while (true)
                {
                    var b = (byte)_serialPort.ReadByte();
                    receivedData.Add(b);
                }
            }
            catch (TimeoutException)
            {
                // Fewer than 3 bytes cannot hold a CRC, so short replies fall through to the
                // generic warning and null.
                if (receivedData.Count >= 3)
                {
                    var returnData = receivedData.ToArray();

                    var receivedCrc = BitConverter.ToUInt16(returnData, returnData.Length - 2);
                    var calcedCrc = _crc16.CalculateChecksum(returnData, returnData.Length - 2);

                    if (receivedCrc == calcedCrc)
                    {
                        return returnData;
                    }

                    W("CRC16 does not match: {0:X04} != {1:X04} ( total message length: {2} )", receivedCrc, calcedCrc, returnData.Length);
                    return null;
                }
            }

            W("Whoops, something went wrong here!");
            return null;
        }

        /// <summary>
        /// Sends an ASCII frame
        /// </summary>
        /// <param name="deviceAddress">The address of the device to communicate with</param>
        /// <param name="function">The function to call</param>
        /// <param name="data">The data to send</param>
        private void SendAsciiMessage(byte deviceAddress, byte function, params ushort[] data)
        {
            var bytes = new byte[data.Length * 2];
            for (var i = 0; i < data.Length; i++)
            {
                var b = BigEndianBitConverter.GetBytes(data[i]);
                Array.Copy(b, 0, bytes, i * 2, 2);
            }

            SendAsciiMessage(deviceAddress, function, bytes);
        }

        /// <summary>
        /// Sends an ASCII frame
        /// </summary>
        /// <param name="deviceAddress">The address of the device to communicate with</param>
        /// <param name="function">The function to call</param>
        /// <param name="data">The data to send</param>
        private void SendAsciiMessage(byte deviceAddress, byte function, params byte[] data)
        {
            var builder = new StringBuilder();
            var buffer = new byte[data.Length + 3];

            builder.Append(AsciiStart);
            buffer[0] = deviceAddress;
            buffer[1] = function;

            Array.Copy(data, 0, buffer, 2, data.Length);

            // Unlike RTU, an ASCII frame ends with a one-byte LRC over address, function and data.
            buffer[buffer.Length - 1] = CalculateLrc(buffer, buffer.Length - 1);

            foreach (var b in buffer)
                builder.Append(b.ToString("X2"));

            builder.Append(AsciiStop);

            _serialPort.Write(builder.ToString());
        }

        /// <summary>
        /// Received an ASCII message and returns the contents of the packet on success.
        /// Returns null on failure.
        /// </summary>
        /// <returns>Received ASCII message</returns>
        private byte[] ReceiveAsciiMessage()
        {
            _serialPort.ReadTimeout = 100;

            try
            {
                // Each read will block the calling thread for max 100ms
                _serialPort.ReadTo(AsciiStart); // <-- Read up to response start char
                var str = _serialPort.ReadTo(AsciiStop); // <-- Read until end char
                // Two hex characters per byte, so an odd trailing character is dropped; e.g.
                // "0103020005" plus two LRC characters gives 6 bytes.
                var bytes = new byte[str.Length / 2];

                for (var i = 0; i < bytes.Length; i++)
                    bytes[i] = byte.Parse(str.Substring(2 * i, 2), NumberStyles.HexNumber);

                // The last decoded byte is the LRC; a mismatch or a reply shorter than address,
                // function and LRC falls through to the final null return instead of throwing.
                if (bytes.Length >= 3 && CalculateLrc(bytes, bytes.Length - 1) == bytes[bytes.Length - 1])
                    return bytes;
            }
            catch (TimeoutException)
            {
                return null;
            }
            catch (FormatException)
            {
                // A character that is not hex, e.g. from line noise
                return null;
            }

            return null;
        }

        /// <summary>
        /// Reads a single holding register
        /// </summary>
        /// <param name="registerAddress">The address of the register to read</param>
        /// <returns>The contents of the register</returns>
        public short ReadHoldingRegister(ushort registerAddress)
        {
            return ReadHoldingRegister(registerAddress, 1)[0];
        }


        /// <summary>
        /// Reads a number of holding registers
        /// </summary>
        /// <param name="registerAddress">The address of the first register to read from</param>
        /// <param name="numberOfRegisters">The number of registers to read</param>
        /// <returns>The contents of the registers</returns>
        public short[] ReadHoldingRegister(ushort registerAddress, byte numberOfRegisters)
        {
            V("ReadHoldingRegister( {0}, {1} )", registerAddress, numberOfRegisters);
            byte[] input = null;
            int offset = 0;

            switch (_frameFormat)
            {
                case FrameFormat.RTU:
                    // The count is sent as a 16-bit word even though the parameter is a byte, so
                    // at most 255 registers can be requested.
                    SendRtuMessage(_deviceAddress, (byte)Function.ReadHoldingRegisters, new ushort[] { registerAddress, numberOfRegisters });
                    input = ReceiveRtuMessage();
                    // Register data starts after address, function and byte count, so at index 3
                    // in both framings.
                    offset = 3;
                    break;
                case FrameFormat.ASCII:
                    SendAsciiMessage(_deviceAddress, (byte)Function.ReadHoldingRegisters, new ushort[] { registerAddress, numberOfRegisters });
                    input = ReceiveAsciiMessage();
                    offset = 3;
                    break;
                case FrameFormat.TCP:
                    break;
            }
            
            // Byte 2 of a read reply is the byte count, which must be two per requested register;
            // a null reply (bad CRC or timeout) also ends here as an exception.
            if (input == null || input[2] != numberOfRegisters * 2)
            {
                W("Invalid values received.");
                throw new Exception("Invalid values received.");
            }

            var values = new short[numberOfRegisters];
            for (var i = 0; i < numberOfRegisters; i++)
                values[i] = BigEndianBitConverter.ToInt16(input, offset + 2 * i);

            V("ReadHoldingRegister(..) successfull");
            return values;
        }

        /// <summary>
        /// Attempts to read a holding register multiple times until there is confirmation that the value has been read rightly.
        /// </summary>
        /// <param name="registerAddress">The address of the register to read from</param>
        /// <param name="registerValue">The value of the register will be stored here on success</param>
        /// <param name="numberOfRetries">The number of times to retry the read operation. Note: The actual number of read operations performed is numberOfRetries+1</param>
        /// <returns>Whether the value was successfully read</returns>
        public bool TryReadHoldingRegister(ushort registerAddress, out short registerValue, int numberOfRetries)
        {
            V("TryReadHoldingRegister( {0}, .., {1} )", registerAddress, numberOfRetries);

            // First read of the value
            var foundValue = ReadHoldingRegister(registerAddress);

            // The loop runs numberOfRetries + 1 times after the first read, so a value is accepted
            // only when two consecutive reads agree; with a negative count no comparison runs and
            // false is returned.
            while (numberOfRetries >= 0)
            {
                // Read the value again
                var newValue = ReadHoldingRegister(registerAddress);

                // Compare values
                if (newValue == foundValue)
                {
                    // Hooray! Values match! Assume we've done it right.
                    registerValue = newValue;
                    V("TryReadHoldingRegister( .., {0}, .. ) success", registerValue);
                    return true;
                }

                // Record our new found value and try again
                V("Register contents did not match {0}!={1}", foundValue, newValue);
                foundValue = newValue;
                numberOfRetries--;
            }

            // Whoops. Never got the same results
            W("TryReadHoldingRegister(..) failure");
            // On failure the most recent read is still handed back, so callers must check the
            // return value before using it.
            registerValue = foundValue;
            return false;
        }

        /// <summary>
        /// Writes a single holding register
        /// </summary>
        /// <param name="registerAddress">The holding register to write to</param>
        /// <param name="registerValue">The value to write</param>
        /// <returns>Whether the write succeeded</returns>
        public bool WriteSingleRegister(ushort registerAddress, short registerValue)
        {
            V("WriteSingleRegister( {0}, {1} )", registerAddress, registerValue);
            byte[] input = null;

            switch (_frameFormat)
            {
                case FrameFormat.RTU:
                    SendRtuMessage(_deviceAddress, (byte)Function.WriteSingleRegister, new ushort[] { registerAddress, (ushort)registerValue });
                    input = ReceiveRtuMessage();
                    break;
                case FrameFormat.ASCII:
                    SendAsciiMessage(_deviceAddress, (byte)Function.WriteSingleRegister, new ushort[] { registerAddress, (ushort)registerValue });
                    input = ReceiveAsciiMessage();
                    break;
                case FrameFormat.TCP:
                    break;
            }

            // An echoed write reply is address, function, register, value and check (CRC in RTU,
            // 8 bytes; LRC in ASCII, 7 bytes); the register and value start at index 2 and 4.
            if (input != null && input.Length >= 7)
            {
                var returnedAddress = BigEndianBitConverter.ToUInt16(input, 2);
                var returnedValue = BigEndianBitConverter.ToInt16(input, 4);

                var status = (returnedAddress == registerAddress && returnedValue == registerValue);
                V("Comparing address and value: {0}={1} / {2}={3} {4}", returnedAddress, registerAddress, returnedValue, registerValue, status?"success":"failure");
                return status;
            }

            W("WriteSingleRegister(..) failed");
            return false;
        }

        public bool WriteSingleRegister(ushort registerAddress, ushort registerValue)
        {
            return WriteSingleRegister(registerAddress, (short)registerValue);
        }


        /// <summary>
        /// Each attempt is a write followed by a read-back; a read failure throws out of the loop
        /// rather than counting as a retry.
        /// </summary>
        public bool TryWriteSingleRegister(ushort registerAddress, short registerValue, int numberOfRetries)
        {
            V("TryWriteSingleRegister( {0}, {1}, {2} )", registerAddress, registerValue, numberOfRetries);
            while (numberOfRetries >= 0)
            {
                if (WriteSingleRegister(registerAddress, registerValue) &&
                    ReadHoldingRegister(registerAddress) == registerValue)
                {
                    V("TryWriteSingleRegister(..) success");
                    return true;
                }

                numberOfRetries--;
            }

            W("TryWriteSingleRegister(..) failure");
            return false;
        }

        /// <summary>
        /// Modbus ASCII LRC: the two's complement of the byte sum of the first length bytes
        /// </summary>
        private static byte CalculateLrc(byte[] bytes, int length)
        {
            byte sum = 0;
            for (var i = 0; i < length; i++)
                sum += bytes[i];

            return (byte)-sum;
        }

        private static void V(string message, params object[] args)
        {
            Log.LogVerbose(LogName, message, args);
        }

        private static void I(string message, params object[] args)
        {
            Log.LogInfo(LogName, message, args);
        }

        private static void W(string message, params object[] args)
        {
            Log.LogWarn(LogName, message, args);
        }
    }
}
