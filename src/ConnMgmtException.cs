/*
 * An exception that carries one ConnMgmtExceptionStatus in Status, so a caller can branch on that
 * field instead of parsing the message text.
 */
using System;

namespace Agent
{
    public enum ConnMgmtExceptionStatus
    {
        ReturnDataInvalidation,
        WebServiceInnerError,
        Maintenance,
        ParameterError,
        /// <summary>
        /// From ConnectFailure down to UnknownError the names repeat members of
        /// System.Net.WebExceptionStatus; the four above have no counterpart there.
        /// </summary>
        ConnectFailure,
        ConnectionClosed,
        KeepAliveFailure,
        MessageLengthLimitExceeded,
        NameResolutionFailure,
        Pending,
        ProtocolError,
        ProxyNameResolutionFailure,
        ReceiveFailure,
        RequestCanceled,
        SecureChannelFailure,
        SendFailure,
        ServerProtocolViolation,
        Timeout,
        TrustFailure,
        UnknownError
    }

    public class ConnMgmtException : Exception
    {
        public ConnMgmtExceptionStatus Status;

        /// <summary>
        /// The message ends with the enum name, e.g. "Connection management error: Timeout".
        /// </summary>
        public ConnMgmtException(ConnMgmtExceptionStatus status)
            : base("Connection management error: " + status.ToString())
        {
            Status = status;
        }
    }
}
