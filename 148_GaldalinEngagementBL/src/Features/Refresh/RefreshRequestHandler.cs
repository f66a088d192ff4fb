/*
 * Sends one refresh notification over TCP to the machine named by the request and returns without
 * reading any reply. It writes a fixed-size header whose first two bytes hold the subsystem code,
 * then a zero 32-bit integer, then the resource string, then the XML built by the injected
 * factory. The stream is flushed, and the stream and client are disposed before the result is
 * returned.
 */
using System;
using System.Net.Sockets;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.IO;

namespace Galdalin.Engagement.BL.Features.Refresh
{
    public class RefreshRequestHandler : IRequestHandler<IRefreshRequest>, IRequestHandler
    {
        private readonly IRefreshXmlFactory _refreshXmlFactory;
        private readonly int _port;

        // ReSharper disable UnusedMember.Local
        private const int StreamWriteTimeout = 60000;
        private const int StreamReadTimeout = 60000;
        private const int Port = 6735;
        private const int InfoHeaderLength = 268;
        private const short ResourceRefreshSubsystem = 2;
        private const short PostRefreshCommand = 0;
        // ReSharper restore UnusedMember.Local

        public RefreshRequestHandler() : this(new RefreshXmlFactory(), Port) { }

        /// <summary>
        /// Taking the factory and port as arguments lets a caller target a different port or XML
        /// builder, while the parameterless constructor uses port 6735.
        /// </summary>
        public RefreshRequestHandler(IRefreshXmlFactory refreshXmlFactory, int port)
        {
            _refreshXmlFactory = refreshXmlFactory;
            _port = port;
        }

        public RequestResult Handle(object request)
        {
            // The "as" cast turns any object that is not an IRefreshRequest into null, so such
            // input ends in the ArgumentNullException below.
            return Handle(request as IRefreshRequest);
        }

        public RequestResult Handle(IRefreshRequest request)
        {
            if (request == null) { throw new ArgumentNullException(); }

            // This constructor connects at once, so a host that cannot be resolved or reached
            // throws here and nothing is sent.
            using (var client = new TcpClient(request.MachineName, _port))
            {
                using (var stream = client.GetStream())
                {
                    stream.ReadTimeout = StreamReadTimeout;
                    stream.WriteTimeout = StreamWriteTimeout;

                    // The 268-byte header is all zero except the first two bytes.
                    var info = new byte[InfoHeaderLength];
                    // BitConverter uses the host's byte order, so on a little-endian machine the
                    // value 2 is written as bytes 02 00.
                    BitConverter.GetBytes(ResourceRefreshSubsystem).CopyTo(info, 0); // SS, short (16-bit integer)
                    stream.Write(info, 0, info.Length);
                    stream.WriteInt32(0);

                    stream.WriteStringToCpp(request.Resource);

                    var refreshXml = _refreshXmlFactory.CreateRefreshXml(request);
                    stream.WriteStringToCpp(refreshXml);

                    stream.Flush();
                }
            }

            // Sent means only that the bytes were written and flushed, because no acknowledgement
            // is read.
            return RequestResult.Sent;
        }
    }
}
