/*
 * Copies a fixed byte count from one stream to another through a ring buffer shared by a reader
 * thread and a writer thread. The reader fills from _readBufferIndex and the writer drains from
 * _writeBufferIndex. Equal indices can mean empty or full, so each index setter decides which from
 * the state before the move, signals the other thread, and blocks its caller when that side cannot
 * proceed. The first exception from either thread wakes both threads and is rethrown by Copy after
 * both joins.
 */
using System;
using System.IO;
using System.Threading;
using Galdalin.CommonLibrary.Threading;

namespace Galdalin.CommonLibrary.IO
{
    internal class StreamCopier : IDisposable
    {
        private readonly Stream _readStream;
        private readonly Stream _writeStream;
        private readonly byte[] _buffer;
        private readonly long _bytesToCopy;
        private readonly int _bufferSize;
        private readonly Action<long> _bytesTransferredProgress;

        /// <summary>
        /// Set only through the ThreadException setter; both worker threads poll it through Error.
        /// </summary>
        private bool _error;
        private Exception _threadException;

        private bool _readingDone;
        private readonly AutoResetEvent _readThreadEvent = new AutoResetEvent(false);
        private int _readBufferIndex;

        private readonly AutoResetEvent _writeThreadEvent = new AutoResetEvent(false);
        private int _writeBufferIndex;

        private bool Error
        {
            get
            {
                lock (this)
                {
                    return _error;
                }
            }
        }

        private Exception ThreadException
        {
            get
            {
                lock (this)
                {
                    return _threadException;
                }
            }

            set
            {
                lock (this)
                {
                    // A null value is ignored. A non-null value ends reading, marks the error and
                    // sets both events, so neither thread stays blocked in WaitOne.
                    if (value != null)
                    {
                        _readingDone = true;
                        _error = true;

                        //Only Store the First Exception
                        if (_threadException == null)
                        {
                            _threadException = value;
                        }
                        _readThreadEvent.Set();
                        _writeThreadEvent.Set();
                    }
                }
            }
        }

        private bool ReadingDone
        {
            set
            {
                lock (this)
                {
                    _readingDone = value;
                    if (value)
                    {
                        _writeThreadEvent.Set();
                    }
                }
            }
        }

        private int ReadBufferIndex
        {
            get
            {
                lock (this)
                {
                    return _readBufferIndex;
                }
            }

            set
            {
                bool bufferFull;

                lock (this)
                {
                    // Measured before the move: equal indices here mean the writer had nothing to
                    // write and may be waiting.
                    bool bufferEmpty = _readBufferIndex == _writeBufferIndex;

                    // Reads never pass the buffer end, so value is at most _bufferSize and wraps
                    // to 0; with size 8, index 6 plus 2 bytes becomes 0.
                    if (value >= _bufferSize)
                    {
                        _readBufferIndex = 0;
                    }
                    else
                    {
                        _readBufferIndex = value;
                    }

                    // After the advance, equal indices mean the reader caught up with the writer
                    // and every slot holds unwritten data.
                    bufferFull = _readBufferIndex == _writeBufferIndex;

                    if (bufferEmpty)
                    {
                        _writeThreadEvent.Set();
                    }
                }

                // Waits outside the lock so the writer can take it to advance; AutoResetEvent
                // keeps a Set that arrives before this wait.
                if (bufferFull && (!_error))
                {
                    _readThreadEvent.WaitOne();
                }
            }
        }

        private int WriteBufferIndex
        {
            get
            {
                lock (this)
                {
                    return _writeBufferIndex;
                }
            }

            set
            {
                bool bufferEmpty;

                lock (this)
                {
                    // Measured before the move: the writer only writes from a non-empty buffer, so
                    // equal indices here mean it was full and the reader may be waiting.
                    bool bufferFull = _readBufferIndex == _writeBufferIndex;

                    if (value >= _bufferSize)
                    {
                        _writeBufferIndex = 0;
                    }
                    else
                    {
                        _writeBufferIndex = value;
                    }

                    bufferEmpty = _readBufferIndex == _writeBufferIndex;

                    if (bufferFull)
                    {
                        _readThreadEvent.Set();
                    }
                }

                // Once reading is done the writer must not wait, since no further read will signal
                // it.
                if (bufferEmpty && (!_readingDone) && (!_error))
                {
                    _writeThreadEvent.WaitOne();
                }
            }
        }

        public StreamCopier(Stream readStream, Stream writeStream, long bytesToCopy, int bufferSize, Action<long> bytesTransferredProgress)
        {
            _readStream = readStream;
            _writeStream = writeStream;
            _bytesToCopy = bytesToCopy;
            _bufferSize = bufferSize;
            _buffer = new byte[bufferSize];
            _bytesTransferredProgress = bytesTransferredProgress;

            _readBufferIndex = 0;
            _writeBufferIndex = 0;
        }

        /// <summary>
        /// Both threads are joined before the stored exception is checked, so a failure on either
        /// side surfaces only after both have stopped.
        /// </summary>
        public void Copy()
        {
            var readThread = new Thread(ReadThread);
            var writeThread = new Thread(WriteThread);

            readThread.Start();
            writeThread.Start();

            readThread.JoinSafely();
            writeThread.JoinSafely();

            if (ThreadException != null)
            {
                throw ThreadException;
            }
        }

        private void ReadThread()
        {
            try
            {
                long bytesRemaining = _bytesToCopy;
                while ((bytesRemaining > 0) && (!Error))
                {
                    // The read spans to the buffer end when the reader is at or ahead of the
                    // writer, else up to the writer. With size 8, read 5 and write 2, that is 3
                    // bytes; with read 1 and write 4, it is 3.
                    int writeIndex = WriteBufferIndex;
                    int readIndex = ReadBufferIndex;
                    int bytesToRead = (int)Math.Min(
                                            Math.Min(bytesRemaining, _bufferSize),
                                            (readIndex >= writeIndex) ? (_bufferSize - readIndex) : (writeIndex - readIndex));
                    // Read may return fewer bytes than asked; zero returned before the count is
                    // reached means the source ended early.
                    int bytesRead = _readStream.Read(_buffer, readIndex, bytesToRead);
                    if (bytesRead == 0)
                    {
                        throw new EndOfStreamException();
                    }
                    bytesRemaining -= bytesRead;
                    ReadBufferIndex = readIndex + bytesRead;
                }

                // Wakes a writer that drained the buffer and would otherwise wait for data that
                // will never come.
                ReadingDone = true;
            }
            catch (Exception e)
            {
                ThreadException = e;
            }
        }

        private void WriteThread()
        {
            try
            {
                long bytesRemaining = _bytesToCopy;
                // Waits for the first signal, from the reader's first advance into an empty buffer
                // or from an error.
                _writeThreadEvent.WaitOne();

                while ((bytesRemaining > 0) && (!Error))
                {
                    int writeIndex = WriteBufferIndex;
                    int readIndex = ReadBufferIndex;
                    // Mirrors the reader: at or ahead of the read index, the writer drains to the
                    // buffer end and then wraps.
                    int bytesToWrite =
                        (int)Math.Min(
                            Math.Min(bytesRemaining, _bufferSize),
                            (writeIndex >= readIndex) ? (_bufferSize - writeIndex) : (readIndex - writeIndex));
                    _writeStream.Write(_buffer, writeIndex, bytesToWrite);
                    bytesRemaining -= bytesToWrite;
                    // Reports the running total on the writer thread; for 100 bytes written as 30
                    // then 70, it reports 30, then 100.
                    _bytesTransferredProgress?.Invoke(_bytesToCopy - bytesRemaining);
                    WriteBufferIndex = writeIndex + bytesToWrite;
                }
            }
            catch (Exception e)
            {
                ThreadException = e;
            }
        }

        /// <summary>
        /// Releases only the events; both threads have finished once Copy returns.
        /// </summary>
        public void Dispose()
        {
            _readThreadEvent?.Dispose();
            _writeThreadEvent?.Dispose();
        }
    }
}
