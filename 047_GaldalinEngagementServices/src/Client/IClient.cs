/*
 * Declares a disposable two-way channel that reads and writes booleans, 32-bit integers, strings
 * and byte arrays, with each read also offered with an integer timeout, plus an explicit Close.
 */
using System;

namespace Galdalin.Engagement.Services.Client
{
  public interface IClient : IDisposable
  {
    void Close();
    bool ReadBoolean();
    bool ReadBoolean(int timeout);
    void WriteBoolean(bool value, bool flush = false);
    int ReadInt32();
    int ReadInt32(int timeout);
    void WriteInt32(int value, bool flush = false);
    string ReadString();
    string ReadString(int timeout);
    void WriteString(string value, bool flush = false);
    byte[] ReadByteArray();
    byte[] ReadByteArray(int timeout);
    void WriteByteArray(byte[] value, bool flush = false);
  }
}
